// A plain stand-in for the Unity engine: vectors, rotations, colours and random numbers.
namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 down => new Vector3(0, -1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);

		public float magnitude => (float)System.Math.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

		public void Normalize() => this = normalized;

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals(object other) => other is Vector3 v && this == v;
		public override int GetHashCode() => (x, y, z).GetHashCode();
		public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";

		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 way = target - current;
			return way.magnitude <= maxDistanceDelta ? target : current + way.normalized * maxDistanceDelta;
		}
	}

	/// <summary>
	/// A rotation; Euler angles in degrees, applied z, then x, then y.
	/// </summary>
	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		static Quaternion Axis(Vector3 axis, float degrees)
		{
			double half = degrees * System.Math.PI / 360;
			Vector3 v = axis * (float)System.Math.Sin(half);
			return new Quaternion(v.x, v.y, v.z, (float)System.Math.Cos(half));
		}

		public static Quaternion Euler(Vector3 euler) =>
			Axis(Vector3.up, euler.y) * Axis(new Vector3(1, 0, 0), euler.x) * Axis(Vector3.forward, euler.z);

		public static Quaternion LookRotation(Vector3 forward)
		{
			// A zero direction gives identity silently here. Unity also returns identity but logs
			// that the look rotation viewing vector is zero.
			if (forward.magnitude < 1e-5f) return identity;
			double degrees = 180 / System.Math.PI;
			return Euler(new Vector3((float)(System.Math.Atan2(-forward.y, System.Math.Sqrt(forward.x * forward.x + forward.z * forward.z)) * degrees),
				(float)(System.Math.Atan2(forward.x, forward.z) * degrees), 0));
		}

		public Vector3 eulerAngles
		{
			get
			{
				double degrees = 180 / System.Math.PI;
				double ax = System.Math.Asin(System.Math.Clamp(2 * (w * x - y * z), -1, 1));
				double ay = System.Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
				double az = System.Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				return new Vector3(Wrap(ax * degrees), Wrap(ay * degrees), Wrap(az * degrees));
			}
		}

		static float Wrap(double degrees) => (float)((degrees % 360 + 360) % 360);

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}
	}

	public struct Color
	{
		/// <summary>
		/// Only three channels exist here. Unity's Color also has an alpha field a, which its
		/// three-argument constructor sets to 1.
		/// </summary>
		public float r, g, b;

		public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; }

		public static Color red => new Color(1, 0, 0);
		public static Color green => new Color(0, 1, 0);
		public static Color blue => new Color(0, 0, 1);
	}

	public static class Mathf
	{
		public static float Round(float f) => (float)System.Math.Round(f);
		public static int RoundToInt(float f) => (int)System.Math.Round(f);
		public static float Clamp(float value, float min, float max) => System.Math.Clamp(value, min, max);
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		/// <summary>
		/// Numbers come from System.Random, so a seed gives different values than the same seed
		/// does in Unity, which uses a generator of its own.
		/// </summary>
		public static void InitState(int seed) => random = new System.Random(seed);

		// Both ends can come out.
		public static float value => random.Next(0x1000001) / (float)0x1000000;
		public static float Range(float min, float max) => min + (max - min) * value;
		public static int Range(int min, int max) => max > min ? random.Next(min, max) : min;
	}

	public struct LayerMask
	{
		public int value;

		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int value) => new LayerMask { value = value };
	}
}
