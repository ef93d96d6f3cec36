// A plain stand-in for the Unity engine: audio, animation, meshes, lights and art by name.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new AudioClip { name = name, length = (float)lengthSamples / frequency };
	}

	public static class AudioListener
	{
		public static float volume = 1;
		public static bool pause;
	}

	/// <summary>
	/// Plays silently: isPlaying turns false once the clip's length has played.
	/// </summary>
	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		float played;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = clip is not null;
			played = 0;
		}

		public void Stop() => isPlaying = false;

		internal void Advance()
		{
			if (!isPlaying || AudioListener.pause) return;
			played += 0.02f * pitch;
			isPlaying = played < clip.length;
		}
	}

	public class Animator : Component
	{
		Dictionary<string, object> values;
		Dictionary<string, object> Values => values ??= new();

		public void SetBool(string name, bool value) => Values[name] = value;
		public bool GetBool(string name) => Values.GetValueOrDefault(name) as bool? ?? false;
		public void SetInteger(string name, int value) => Values[name] = value;
		public void SetFloat(string name, float value) => Values[name] = value;
		public float GetFloat(string name) => Values.GetValueOrDefault(name) as float? ?? 0;
	}

	public class Mesh : Object
	{
		Vector3[] points = new Vector3[0];

		public Vector3[] vertices
		{
			get => (Vector3[])points.Clone();
			set => points = (Vector3[])value.Clone();
		}

		// There is no renderer to cull with the bounds.
		public void RecalculateBounds() { }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		Mesh own;

		// The first use makes this object's own copy of the shared mesh.
		public Mesh mesh => own ??= new Mesh { name = sharedMesh.name, vertices = sharedMesh.vertices };
	}

	public class Light : Component
	{
		public float intensity = 1;
	}

	public class Renderer : Component
	{
		// There is no camera: an active object counts as seen.
		public bool isVisible => gameObject.activeSelf;
	}

	public class Sprite : Object { }

	public class Material : Object { }

	// Draws nothing: there is no editor view.
	public static class Gizmos
	{
		public static Color color;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Image : Component
	{
		public Sprite sprite;
	}

	public class Slider : Component
	{
		/// <summary>Called whenever value changes, from the UI or from a script.</summary>
		public System.Action<float> onValueChanged;
		float current;
		public float value
		{
			get => current;
			set { if (value == current) return; current = value; onValueChanged?.Invoke(value); }
		}
	}

	public class Button : Component
	{
		public bool interactable = true;
	}
}

namespace UnityEngine.AI
{
	public struct NavMeshHit
	{
		public Vector3 position;
	}

	/// <summary>
	/// The navmesh is the ground, the plane y = 0.
	/// </summary>
	public static class NavMesh
	{
		public const int AllAreas = -1;

		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
		{
			hit = new NavMeshHit { position = new Vector3(sourcePosition.x, 0, sourcePosition.z) };
			return System.Math.Abs(sourcePosition.y) <= maxDistance;
		}
	}

	/// <summary>
	/// Moves straight to its destination at its speed each frame, until stopped.
	/// </summary>
	public class NavMeshAgent : Component
	{
		public float speed = 3.5f;
		Vector3? destination;
		bool stopped;

		public Vector3 velocity { get; private set; }
		public float remainingDistance => destination is Vector3 goal ? Vector3.Distance(transform.position, goal) : 0;

		public bool SetDestination(Vector3 target)
		{
			destination = new Vector3(target.x, 0, target.z);
			return true;
		}

		public void Stop()
		{
			stopped = true;
			velocity = Vector3.zero;
		}

		internal void Move()
		{
			if (stopped || destination is not Vector3 goal) return;
			Vector3 from = transform.position;
			transform.position = Vector3.MoveTowards(from, goal, speed * Time.deltaTime);
			velocity = (transform.position - from) / System.Math.Max(Time.deltaTime, 1e-6f);
		}
	}
}
