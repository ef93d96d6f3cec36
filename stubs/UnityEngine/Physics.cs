// A plain stand-in for the Unity engine: one flat world, the ground at y = 0, every collider a sphere.
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public float radius = 0.5f;
		public bool isTrigger;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public bool useGravity = true;
		bool sleeping;

		public void Sleep() => sleeping = true;
		public void WakeUp() => sleeping = false;

		/// <summary>
		/// Pushes away from the explosion, falling off to zero at its radius.
		/// </summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
			Vector3 away = transform.position - explosionPosition;
			float falloff = System.Math.Max(0, 1 - away.magnitude / explosionRadius);
			AddForceAtPosition(away.normalized * explosionForce * falloff, transform.position);
		}

		// A force over one physics step on a body of mass 1.
		public void AddForceAtPosition(Vector3 force, Vector3 position)
		{
			if (isKinematic) return;
			sleeping = false;
			velocity += force * Time.fixedDeltaTime;
		}

		/// <summary>
		/// Falls with gravity and comes to rest on the ground.
		/// </summary>
		internal void Step()
		{
			if (isKinematic || sleeping) return;
			if (useGravity && (transform.position.y > 0 || velocity.y > 0))
				velocity.y -= 9.81f * Time.deltaTime;
			transform.position += velocity * Time.deltaTime;
			if (transform.position.y <= 0)
			{
				transform.position.y = 0;
				velocity = Vector3.zero;
			}
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
		public Transform transform => collider.transform;
		public Rigidbody rigidbody => collider.GetComponent<Rigidbody>();
	}

	public static class Physics
	{
		public static bool Linecast(Vector3 start, Vector3 end, int layerMask) => Linecast(start, end, out _, layerMask);

		/// <summary>
		/// The nearest solid collider on the mask that the segment enters; one holding the start
		/// point is left out.
		/// </summary>
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
		{
			hitInfo = default;
			float length = (end - start).magnitude, nearest = float.MaxValue;
			Vector3 direction = (end - start).normalized;
			foreach (Collider c in Host.Colliders().Where(c => !c.isTrigger && (layerMask & 1 << c.gameObject.layer) != 0))
			{
				Vector3 toCenter = c.transform.position - start;
				float along = toCenter.x * direction.x + toCenter.y * direction.y + toCenter.z * direction.z;
				float offSquared = toCenter.magnitude * toCenter.magnitude - along * along;
				if (toCenter.magnitude <= c.radius || offSquared > c.radius * c.radius) continue;
				float entry = along - (float)System.Math.Sqrt(c.radius * c.radius - offSquared);
				if (entry >= 0 && entry <= length && entry < nearest)
				{
					nearest = entry;
					hitInfo = new RaycastHit { point = start + direction * entry, collider = c };
				}
			}
			return hitInfo.collider is not null;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) =>
			Linecast(origin, origin + direction.normalized * maxDistance, out hitInfo, layerMask);

		public static Collider[] OverlapSphere(Vector3 position, float radius) =>
			Host.Colliders().Where(c => Vector3.Distance(c.transform.position, position) <= radius + c.radius).ToArray();
	}
}
