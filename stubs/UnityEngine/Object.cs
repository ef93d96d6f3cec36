// A plain stand-in for the Unity engine: objects, components, messages and coroutines.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		public string name;
		internal bool dying, destroyed;

		// A destroyed object equals null, as in the engine.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => ReferenceEquals(this, other);
		public override int GetHashCode() => base.GetHashCode();

		public static void Destroy(Object target)
		{
			if (target == null) return;
			target.dying = true;
			Host.doomed.Add(target);
		}

		public static void DontDestroyOnLoad(Object target) => ((target as GameObject) ?? ((Component)target).gameObject).kept = true;

		public static T[] FindObjectsOfType<T>() where T : Component =>
			Host.objects.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<T>()).ToArray();

		/// <summary>
		/// Copies the original's object into the scene; references to the original and its
		/// components point at the copy's.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = (original as GameObject) ?? ((Component)(Object)original).gameObject;
			var map = new Dictionary<Object, Object>();
			// MemberwiseClone copies every field, private and unserialized ones too, and any list
			// is shared between the original and the copy. Unity builds the copy from serialized
			// fields only, so there the copy gets its own lists and does not carry over
			// unserialized values.
			var copy = (GameObject)source.MemberwiseClone();
			map[source] = copy;
			copy.components = source.components.Select(c => (Component)(map[c] = (Object)c.MemberwiseClone())).ToList();
			foreach (Object o in copy.components.Prepend<Object>(copy))
				for (System.Type t = o.GetType(); t != typeof(object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object value = f.GetValue(o);
						if (value is Object v && map.ContainsKey(v))
							f.SetValue(o, map[v]);
						else if (value is Object[] array)
						{
							var mapped = (Object[])array.Clone();
							for (int i = 0; i < mapped.Length; i++)
								if (mapped[i] is not null && map.ContainsKey(mapped[i])) mapped[i] = map[mapped[i]];
							f.SetValue(o, mapped);
						}
					}
			copy.awake = copy.kept = false;
			copy.inScene = true;
			copy.components.OfType<MonoBehaviour>().ToList().ForEach(b => { b.started = false; b.coroutines = new(); });
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Host.objects.Add(copy);
			if (copy.activeSelf && !Host.loading) Host.Wake(copy);
			return (T)map[original];
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new();
		internal bool active = true, awake, inScene, kept;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		/// <summary>
		/// A new object is outside the scene, as a prefab; Instantiate puts a copy in it.
		/// </summary>
		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public bool activeSelf => active && !destroyed;

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			if (awake && component is MonoBehaviour b)
				Host.Send(b, "Awake");
			return component;
		}

		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

		public void SetActive(bool value)
		{
			active = value;
			if (value && inScene && !awake && !Host.loading) Host.Wake(this);
		}

		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

		public static GameObject[] FindGameObjectsWithTag(string tag) => Host.objects.Where(g => g.activeSelf && g.tag == tag).ToArray();

		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

		/// <summary>
		/// Calls the method of that name on every script of this object.
		/// </summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
				if (Host.Method(b.GetType(), methodName) is MethodInfo method)
				{
					received = true;
					Host.Call(b, method, value);
				}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
			gameObject.SendMessage(methodName, value, options);
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		internal List<(IEnumerator routine, string name, int frame, float until)> coroutines = new();

		public void StartCoroutine(IEnumerator routine) => Resume((routine, null, 0, 0));

		public void StartCoroutine(string methodName, object value) =>
			Resume(((IEnumerator)Host.Call(this, Host.Method(GetType(), methodName), value), methodName, 0, 0));

		public void StopCoroutine(string methodName) => coroutines.RemoveAll(c => c.name == methodName);

		/// <summary>
		/// Runs a coroutine to its next yield: null waits a frame, WaitForSeconds until that time.
		/// </summary>
		void Resume((IEnumerator routine, string name, int frame, float until) c)
		{
			bool more;
			try { more = c.routine != null && c.routine.MoveNext(); }
			catch (System.Exception e) { Debug.LogException(e); more = false; }
			if (more)
				coroutines.Add((c.routine, c.name, Host.frame, Time.time + ((c.routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		internal void RunCoroutines()
		{
			foreach (var c in coroutines.ToArray())
				if (c.frame < Host.frame && c.until <= Time.time && coroutines.Remove(c))
					Resume(c);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Vector3 eulerAngles
		{
			get => rotation.eulerAngles;
			set => rotation = Quaternion.Euler(value);
		}

		public Vector3 forward => rotation * Vector3.forward;

		public void LookAt(Vector3 point) => rotation = Quaternion.LookRotation(point - position);
	}

	public static class Debug
	{
		public static void LogError(object message) => System.Console.WriteLine("Error: " + message);
		public static void LogException(System.Exception exception) => System.Console.WriteLine("Exception: " + exception);
	}

	public static class Application
	{
		public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
		public static void Quit() => Host.quitRequested = true;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in this static dictionary and Save does nothing, so nothing outlasts
		/// the process. Unity writes PlayerPrefs to disk.
		/// </summary>
		internal static readonly Dictionary<string, object> values = new();

		public static bool HasKey(string key) => values.ContainsKey(key);
		public static float GetFloat(string key) => values.GetValueOrDefault(key) as float? ?? 0;
		public static void SetFloat(string key, float value) => values[key] = value;
		public static string GetString(string key) => values.GetValueOrDefault(key) as string ?? "";
		public static void SetString(string key, string value) => values[key] = value;
		public static void Save() { }
	}

	public struct Resolution
	{
		public int width, height;
	}

	public static class Screen
	{
		public static int width = 1024, height = 768;
		public static bool fullScreen;
		/// <summary>
		/// Always 1920 by 1080 here; Unity reports the display's actual current resolution.
		/// </summary>
		public static Resolution currentResolution => new Resolution { width = 1920, height = 1080 };

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			// The change applies at once here. In Unity a resolution switch takes effect only when
			// the current frame has finished.
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public static class ScreenCapture
	{
		/// <summary>
		/// There is no renderer: writes a blank grey PNG of the screen's size times superSize.
		/// </summary>
		public static void CaptureScreenshot(string filename, int superSize)
		{
			// The file is written at once during the call; Unity writes the screenshot later,
			// after the frame has rendered.
			int w = Screen.width * superSize, h = Screen.height * superSize;
			using var file = System.IO.File.Create(filename);
			file.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			var header = new byte[13];
			System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(header, w);
			System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(new System.Span<byte>(header, 4, 4), h);
			header[8] = 8;
			Chunk(file, "IHDR", header);
			var pixels = new System.IO.MemoryStream();
			using (var zlib = new System.IO.Compression.ZLibStream(pixels, System.IO.Compression.CompressionLevel.Fastest, true))
				for (int y = 0; y < h; y++) zlib.Write(new byte[w + 1]);
			Chunk(file, "IDAT", pixels.ToArray());
			Chunk(file, "IEND", new byte[0]);
		}

		static void Chunk(System.IO.Stream file, string type, byte[] data)
		{
			byte[] body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			uint crc = 0xFFFFFFFF;
			foreach (byte b in body)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			var number = new byte[4];
			System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(number, data.Length);
			file.Write(number);
			file.Write(body);
			System.Buffers.Binary.BinaryPrimitives.WriteUInt32BigEndian(number, ~crc);
			file.Write(number);
		}
	}
}
