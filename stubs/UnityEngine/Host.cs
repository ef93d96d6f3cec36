// A plain stand-in for the Unity engine: the host's frame loop, scene loading and input.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The engine's part: the scenes, the frames and the input that a host program hands in.
	/// </summary>
	public static class Host
	{
		static readonly List<(string name, System.Action build)> scenes = new();
		internal static readonly List<GameObject> objects = new();
		internal static readonly List<Object> doomed = new();
		static readonly HashSet<(Collider, Collider)> touching = new();
		static readonly Dictionary<(System.Type, string), MethodInfo> methods = new();
		static readonly HashSet<KeyCode> pressed = new();
		internal static string activeScene = "", requestedScene;
		internal static bool loading;
		internal static int frame;
		static float fixedTime;
		public static bool quitRequested;

		public static void AddScene(string name, System.Action build) => scenes.Add((name, build));

		public static void Press(KeyCode key) { Hold(key); pressed.Add(key); }

		public static void Hold(KeyCode key) { Input.held.Add(key); Input.down.Add(key); }

		public static void Release(KeyCode key) { Input.held.Remove(key); Input.up.Add(key); }

		public static void SetAxis(string name, float value) => Input.axes[name] = value;

		public static void Run(float seconds)
		{
			for (int i = (int)System.Math.Round(seconds / 0.02); i > 0; i--)
				Frame();
		}

		public static void Reset()
		{
			scenes.Clear(); objects.Clear(); doomed.Clear(); touching.Clear(); pressed.Clear();
			activeScene = ""; requestedScene = null; quitRequested = false; frame = 0; fixedTime = 0;
			Time.time = 0; Time.timeScale = 1; Time.fixedDeltaTime = 0.02f;
			Input.held.Clear(); Input.down.Clear(); Input.up.Clear(); Input.axes.Clear();
			PlayerPrefs.values.Clear();
			AudioListener.volume = 1; AudioListener.pause = false;
			Screen.width = 1024; Screen.height = 768; Screen.fullScreen = false;
		}

		internal static IEnumerable<MonoBehaviour> Behaviours() =>
			objects.Where(g => g.activeSelf).ToArray()
				.SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray());

		/// <summary>
		/// The first method of that name from the most derived class up, or null.
		/// </summary>
		internal static MethodInfo Method(System.Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (System.Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			return methods[(type, name)] = found;
		}

		/// <summary>
		/// Calls a script's method; what it throws is printed and the frame goes on.
		/// </summary>
		internal static object Call(MonoBehaviour target, MethodInfo method, object arg)
		{
			ParameterInfo[] ps = method.GetParameters();
			if (ps.Length == 1 && arg is System.IConvertible && arg.GetType() != ps[0].ParameterType)
				arg = System.Convert.ChangeType(arg, ps[0].ParameterType);
			try { return method.Invoke(target, ps.Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return null;
		}

		internal static void Send(MonoBehaviour target, string name, object arg = null)
		{
			MethodInfo method = Method(target.GetType(), name);
			if (method != null && !target.destroyed) Call(target, method, arg);
		}

		static void Start(MonoBehaviour b)
		{
			if (b.started) return;
			b.started = true;
			Send(b, "Start");
		}

		internal static void Wake(GameObject g)
		{
			g.awake = true;
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
				Send(b, "Awake");
		}

		/// <summary>
		/// One frame of 0.02 s: Start, fixed steps with physics, Update, agents, audio, coroutines,
		/// then the destroys and a requested scene load.
		/// </summary>
		public static void Frame()
		{
			frame++;
			// Every frame is 0.02 s of game time scaled by timeScale, however long it takes to
			// run, unlike Unity, whose deltaTime follows real frame time.
			float deltaTime = Time.deltaTime = 0.02f * Time.timeScale;
			Time.time += deltaTime;
			foreach (MonoBehaviour b in Behaviours()) Start(b);

			fixedTime += deltaTime;
			while (Time.timeScale > 0 && fixedTime >= Time.fixedDeltaTime - 1e-6f)
			{
				fixedTime -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				foreach (MonoBehaviour b in Behaviours()) { Start(b); Send(b, "FixedUpdate"); }
				PhysicsStep();
			}
			Time.deltaTime = deltaTime;
			foreach (MonoBehaviour b in Behaviours()) { Start(b); Send(b, "Update"); }

			foreach (GameObject g in objects.Where(g => g.activeSelf).ToArray())
			{
				g.GetComponent<AI.NavMeshAgent>()?.Move();
				g.GetComponent<AudioSource>()?.Advance();
			}
			foreach (MonoBehaviour b in Behaviours()) b.RunCoroutines();

			Input.down.Clear(); Input.up.Clear();
			foreach (KeyCode key in pressed) Release(key);
			pressed.Clear();
			DestroyDoomed();
			if (requestedScene != null) Load();
		}

		static void DestroyDoomed()
		{
			foreach (Object o in doomed.ToArray())
			{
				o.destroyed = true;
				if (o is GameObject g)
				{
					objects.Remove(g);
					g.components.ForEach(c => c.destroyed = true);
				}
				else
					((Component)o).gameObject.components.Remove((Component)o);
			}
			doomed.Clear();
		}

		/// <summary>
		/// Destroys what is not kept, builds the scene, wakes it and tells the kept objects.
		/// </summary>
		static void Load()
		{
			string name = requestedScene;
			requestedScene = null;
			int index = scenes.FindIndex(s => s.name == name);
			if (index < 0)
			{
				Debug.LogError("Scene '" + name + "' is not in the build");
				return;
			}
			doomed.AddRange(objects.Where(g => !g.kept));
			DestroyDoomed();
			GameObject[] kept = objects.ToArray();
			activeScene = name;
			loading = true;
			scenes[index].build();
			loading = false;
			foreach (GameObject g in objects.Except(kept).Where(g => g.activeSelf).ToArray()) Wake(g);
			foreach (MonoBehaviour b in kept.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray())
				Send(b, "OnLevelWasLoaded", index);
			DestroyDoomed();
		}

		internal static IEnumerable<Collider> Colliders() =>
			objects.Where(g => g.activeSelf && !g.dying).SelectMany(g => g.components.OfType<Collider>())
				.Where(c => !c.dying).ToArray();

		/// <summary>
		/// Moves the rigidbodies and sends the trigger messages of the touching pairs.
		/// </summary>
		static void PhysicsStep()
		{
			foreach (GameObject g in objects.Where(g => g.activeSelf).ToArray())
				g.GetComponent<Rigidbody>()?.Step();

			Collider[] colliders = Colliders().ToArray();
			var now = new HashSet<(Collider, Collider)>();
			// Only trigger and non-trigger pairs are tested, as spheres by the distance between
			// their centres. No OnTriggerExit is ever sent here when a pair separates, unlike
			// Unity.
			foreach (Collider trigger in colliders.Where(c => c.isTrigger))
				foreach (Collider other in colliders.Where(c => !c.isTrigger && c.gameObject != trigger.gameObject))
					if (Vector3.Distance(trigger.transform.position, other.transform.position) <= trigger.radius + other.radius)
						now.Add((trigger, other));
			foreach ((Collider trigger, Collider other) in now)
			{
				string message = touching.Contains((trigger, other)) ? "OnTriggerStay" : "OnTriggerEnter";
				trigger.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
				other.SendMessage(message, trigger, SendMessageOptions.DontRequireReceiver);
			}
			touching.Clear();
			touching.UnionWith(now);
		}
	}

	public static class Time
	{
		public static float time, deltaTime, timeScale = 1, fixedDeltaTime = 0.02f;
	}

	/// <summary>
	/// Only these keys exist, so parsing any other key name throws, whereas Unity's KeyCode has
	/// every key.
	/// </summary>
	public enum KeyCode { E, Tab, Return, Escape, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, F4, F5, LeftControl, LeftAlt, Mouse0, Mouse1, Mouse2 }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new(), down = new(), up = new();
		internal static readonly Dictionary<string, float> axes = new();

		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => up.Contains(key);
		public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
		public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
		public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);
		/// <summary>
		/// An axis that was never set reads 0 here, while Unity throws for an axis that is not set
		/// up.
		/// </summary>
		public static float GetAxis(string name) => axes.GetValueOrDefault(name);
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		public static void LoadScene(string name) => Host.requestedScene = name;
		public static Scene GetActiveScene() => new Scene { name = Host.activeScene };
	}
}
