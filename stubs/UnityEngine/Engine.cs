// Stand-in for the Unity engine (not Unity itself): the player loop, scene loading, time, input and
// the host's side of them. The host (example/) registers scene builders and drives frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Pending { public MonoBehaviour target; public string method; public float at; }

		private static readonly List<GameObject> objects = new List<GameObject>();
		private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
		private static readonly List<object> loads = new List<object>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static List<GameObject> building;
		private static float fixedTime;
		internal static bool initialized;

		/// <summary>Where every line the engine shows goes.</summary>
		public static TextWriter Out = Console.Out;

		public static string ActiveScene { get; private set; } = "";

		public static void Print(string line) { Out.WriteLine(line); }

		public static IEnumerable<GameObject> Objects { get { return objects.Where(o => !o.destroyed && !o.asset).ToList(); } }

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Takes an object out of the scene so it serves as a prefab for Instantiate.</summary>
		public static void MakePrefab(GameObject prefab) { foreach (Transform t in All(prefab.transform)) t.gameObject.asset = true; }

		/// <summary>The host's load: drops the loads scripts asked for, then loads the scene.</summary>
		public static void Load(string name)
		{
			loads.Clear();
			LoadScene(name);
		}

		/// <summary>Destroys the scene's objects (all but DontDestroyOnLoad ones) and builds the named scene.</summary>
		private static void LoadScene(string name)
		{
			if (!scenes.TryGetValue(name, out Action build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not registered");
				return;
			}
			if (!initialized)
			{
				initialized = true;
				foreach (MethodInfo m in Assembly.Load("Assembly-CSharp").GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static))
					.Where(m => m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute)))) m.Invoke(null, null);
			}
			foreach (GameObject o in objects.Where(o => o.transform.parent == null && !o.keep && !o.asset).ToList()) Destroy(o);
			objects.RemoveAll(o => o.destroyed);
			ActiveScene = scenes.Keys.First(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase));
			Print("Scene loaded: " + ActiveScene);
			building = new List<GameObject>();
			try { build(); }
			finally
			{
				List<GameObject> built = building;
				building = null;
				foreach (GameObject o in built.Where(o => !o.asset && o.activeInHierarchy)) Awaken(o);
			}
		}

		internal static void RequestLoad(object load) { loads.Add(load); }

		/// <summary>Runs the scene loads that scripts asked for, in order; a held async load waits.</summary>
		public static void FlushLoads()
		{
			while (loads.Count > 0)
			{
				if (loads[0] is AsyncOperation op)
				{
					if (!op.allowSceneActivation) return;
					loads.RemoveAt(0);
					op.done = true;
					op.progress = 1f;
					LoadScene(op.scene);
				}
				else
				{
					string name = (string)loads[0];
					loads.RemoveAt(0);
					LoadScene(name);
				}
			}
		}

		internal static void Register(GameObject o)
		{
			objects.Add(o);
			building?.Add(o);
		}

		internal static void Added(Component c)
		{
			if (building == null && !c.gameObject.asset && c.gameObject.activeInHierarchy) Wake(c);
		}

		private static void Wake(Component c)
		{
			if (!(c is Behaviour b) || b.awoken || c.destroyed) return;
			b.awoken = true;
			Message(b, "Awake", null);
			if (b.isEnabled && !c.destroyed) Message(b, "OnEnable", null);
		}

		private static void Awaken(GameObject o)
		{
			foreach (Component c in o.components.ToList()) Wake(c);
		}

		private static IEnumerable<Transform> All(Transform t) { return new[] { t }.Concat(t.children.ToList().SelectMany(All)); }

		internal static void HierarchyActivation(GameObject o, bool nowActive)
		{
			foreach (Transform t in All(o.transform))
			{
				if (t.gameObject != o && !t.gameObject.active) continue;
				if (nowActive)
				{
					// Only behaviours not yet awoken get Awake and OnEnable here, so a behaviour
					// that is already awoken gets no OnEnable when its object is activated again.
					// Unity sends OnEnable each time.
					if (!t.gameObject.asset) Awaken(t.gameObject);
					continue;
				}
				coroutines.RemoveAll(c => c.owner.gameObject == t.gameObject);
				foreach (Behaviour b in t.gameObject.components.OfType<Behaviour>().Where(b => b.awoken && b.isEnabled).ToList()) Message(b, "OnDisable", null);
			}
		}

		/// <summary>
		/// Neither a destroyed object nor a destroyed component is sent OnDestroy here, though
		/// Unity calls it on destroyed scripts.
		/// </summary>
		internal static void Destroy(Object o)
		{
			if (o == null) return;
			if (o is GameObject g)
			{
				if (g.activeInHierarchy) HierarchyActivation(g, false);
				foreach (Transform t in All(g.transform)) { t.gameObject.destroyed = true; t.gameObject.components.ForEach(c => c.destroyed = true); }
				g.transform.parent?.children.Remove(g.transform);
			}
			else if (o is Component c)
			{
				if (c is Behaviour b && b.awoken && b.isEnabled && c.gameObject.activeInHierarchy) Message(b, "OnDisable", null);
				c.destroyed = true;
			}
			invokes.RemoveAll(i => i.target.destroyed);
			coroutines.RemoveAll(r => r.owner.destroyed);
		}

		internal static GameObject Find(string name, bool includeInactive)
		{
			string[] parts = name.Trim('/').Split(new[] { '/' }, 2);
			foreach (GameObject o in Objects)
			{
				if (!includeInactive && !o.activeInHierarchy) continue;
				if (parts.Length == 1 && o.name == name) return o;
				if (parts.Length == 2 && o.transform.parent == null && o.name == parts[0])
				{
					Transform t = o.transform.Find(parts[1]);
					if (t != null && (includeInactive || t.gameObject.activeInHierarchy)) return t.gameObject;
				}
			}
			return null;
		}

		/// <summary>The host's lookup: by name or path, inactive objects included.</summary>
		public static GameObject FindAny(string name) { return Find(name, true); }

		/// <summary>Calls a message by name on one component, whatever its access; a script's exception is shown, not thrown.</summary>
		public static void Message(Component c, string name, object arg)
		{
			MethodInfo m = Messages.Find(c.GetType(), name);
			if (m == null) return;
			try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Print("Exception: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + c.GetType().Name + "." + name + ")"); }
		}

		internal static Object Clone(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<GameObject> made = new List<GameObject>();
			GameObject copy = CloneTree(source.transform, null, map, made);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component && !(p.Key is Transform))) CopyFields(pair.Key, pair.Value, map);
			foreach (GameObject o in made.Where(o => o.activeInHierarchy)) Awaken(o);
			return original is GameObject ? copy : map[original];
		}

		private static GameObject CloneTree(Transform source, Transform parent, Dictionary<Object, Object> map, List<GameObject> made)
		{
			GameObject s = source.gameObject;
			List<GameObject> was = building;
			building = made;
			GameObject g = new GameObject(s.name) { layer = s.layer, tag = s.tag, active = s.active };
			building = was;
			map[s] = g;
			map[source] = g.transform;
			if (parent != null) { g.transform.parent = parent; }
			g.transform.localPosition = source.localPosition;
			g.transform.localRotation = source.localRotation;
			g.transform.localScale = source.localScale;
			foreach (Component c in s.components.Where(c => !(c is Transform) && !c.destroyed))
			{
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = g;
				g.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in source.children) CloneTree(child, g.transform, map, made);
			return g;
		}

		/// <summary>
		/// This copies every instance field, including private and non-serialized ones. Unity's
		/// Instantiate copies only serialized fields.
		/// </summary>
		private static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (t == typeof(Behaviour) && f.Name != nameof(Behaviour.isEnabled)) continue;
					object v = f.GetValue(from);
					if (v is Object o && map.TryGetValue(o, out Object mapped)) v = mapped;
					f.SetValue(to, v);
				}
			}
		}

		/// <summary>One frame of the player loop: Start, FixedUpdate, Update, Invoke, coroutines, LateUpdate, OnGUI.</summary>
		public static void Frame(float seconds)
		{
			Input.BeginFrame();
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Starts();
			fixedTime += Time.deltaTime;
			float step = Time.deltaTime;
			Time.deltaTime = Time.fixedDeltaTime;
			// Every whole fixed step that is owed runs here, with no cap. Unity limits the
			// catch-up in one frame by Time.maximumDeltaTime.
			for (; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime) Send("FixedUpdate");
			Time.deltaTime = step;
			Send("Update");
			foreach (Pending p in invokes.Where(i => i.at <= Time.time).OrderBy(i => i.at).ToList())
			{
				if (!invokes.Remove(p) || p.target.destroyed) continue;
				Message(p.target, p.method, null);
			}
			foreach (Coroutine c in coroutines.ToList()) if (coroutines.Contains(c) && Ready(c.waitingFor)) Step(c);
			Send("LateUpdate");
			GUI.BeginFrame();
			Send("OnGUI");
			GUI.EndFrame();
			foreach (GameObject o in Objects.Where(o => o.activeInHierarchy)) foreach (Component c in o.components.ToList()) c.Tick(step);
			foreach (AsyncOperation op in loads.OfType<AsyncOperation>()) op.progress = Math.Max(op.progress, 0.9f);
			FlushLoads();
			Input.EndFrame();
		}

		/// <summary>Start for the scripts that have not started; it comes before any input reaches them.</summary>
		public static void Starts()
		{
			foreach (Behaviour b in Live()) if (!b.started) { b.started = true; Message(b, "Start", null); }
		}

		private static List<Behaviour> Live()
		{
			return Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Behaviour>()).Where(b => b.awoken && b.isEnabled && !b.destroyed).ToList();
		}

		private static void Send(string message)
		{
			foreach (Behaviour b in Live()) if (b.isEnabled && !b.destroyed && b.gameObject.activeInHierarchy && b.started) Message(b, message, null);
		}

		/// <summary>Sends an application message (OnApplicationPause, OnApplicationFocus) to every script.</summary>
		public static void Broadcast(string message, object arg)
		{
			foreach (Behaviour b in Live()) Message(b, message, arg);
		}

		private static bool Ready(object waitingFor)
		{
			if (waitingFor is WWW w) return w.isDone;
			if (waitingFor is AsyncOperation op) return op.isDone;
			// Any other yielded value, such as a nested Coroutine, resumes on the next frame.
			// Unity would wait until that coroutine has finished.
			return true;
		}

		internal static void Step(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e)
			{
				Print("Exception: " + e.GetType().Name + ": " + e.Message + " (" + c.owner.GetType().Name + " coroutine)");
				more = false;
			}
			if (more) c.waitingFor = c.routine.Current;
			else coroutines.Remove(c);
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
		public static float time;
		private static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();

		public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
	}

	public enum KeyCode { None, Escape = 27 }

	public static class Input
	{
		private static readonly HashSet<KeyCode> keysNext = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		private static string mouseNext;
		private static Vector3 positionNext;
		private static bool held;
		private static bool down;
		private static bool up;

		public static Vector3 mousePosition;

		/// <summary>The host's input: a key or the mouse button 0 (down, up, hold) for the next frame.</summary>
		public static void QueueKey(KeyCode key) { keysNext.Add(key); }

		public static void QueueMouse(string action, float x, float y)
		{
			mouseNext = action;
			positionNext = new Vector3(x, y, 0f);
		}

		internal static void BeginFrame()
		{
			keysDown.UnionWith(keysNext);
			keysNext.Clear();
			if (mouseNext == null) return;
			mousePosition = positionNext;
			down = mouseNext == "down";
			up = mouseNext == "up";
			held = mouseNext != "up";
			mouseNext = null;
		}

		internal static void EndFrame()
		{
			keysDown.Clear();
			down = up = false;
		}

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }

		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed values here. Unity reports the real screen's size and dpi.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
		public static float dpi = 320f;
	}

	public static class Application
	{
		/// <summary>The StreamingAssets folder shipped beside the build.</summary>
		public static string streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

		public static void OpenURL(string url) { Engine.Print("Application.OpenURL " + url); }

		public static void Quit() { Engine.Print("Application.Quit"); }

		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation { scene = name };
			Engine.Print("Application.LoadLevelAsync " + name);
			Engine.RequestLoad(op);
			return op;
		}
	}

	public class AsyncOperation
	{
		internal string scene;
		internal bool done;
		public bool allowSceneActivation = true;
		public float progress;

		public bool isDone { get { return done; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }

		public static void LogError(object message) { Engine.Print("Error: " + message); }

		public static void LogError(object message, Object context) { Engine.Print("Error: " + message + " (" + (context == null ? "" : context.name) + ")"); }
	}

	/// <summary>PlayerPrefs kept in a file: PLAYERPREFS_FILE names it, else PlayerPrefs.txt beside the build.</summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, object> values;

		public static string File = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

		private static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (!System.IO.File.Exists(File)) return values;
				foreach (string line in System.IO.File.ReadAllLines(File))
				{
					string[] p = line.Split('\t');
					if (p.Length != 3) continue;
					string v = Uri.UnescapeDataString(p[2]);
					values[Uri.UnescapeDataString(p[0])] = p[1] == "int" ? int.Parse(v) : p[1] == "float" ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : (object)v;
				}
				return values;
			}
		}

		/// <summary>
		/// Forgets what was read, as a new launch on File does: the next access reads the file again
		/// and the next scene load is the launch's first.
		/// </summary>
		public static void Reload()
		{
			values = null;
			Engine.initialized = false;
		}

		public static IEnumerable<KeyValuePair<string, object>> All { get { return Values.OrderBy(p => p.Key, StringComparer.Ordinal).ToList(); } }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }

		public static float GetFloat(string key, float defaultValue = 0f) { return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }

		public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }

		public static void SetInt(string key, int value) { Values[key] = value; }

		public static void SetFloat(string key, float value) { Values[key] = value; }

		public static void SetString(string key, string value) { Values[key] = value; }

		public static void Save()
		{
			System.IO.File.WriteAllLines(File, Values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + (p.Value is int ? "int" : p.Value is float ? "float" : "string") + "\t"
				+ Uri.EscapeDataString(Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture))));
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			Engine.Print("SceneManager.LoadScene " + sceneName);
			Engine.RequestLoad(sceneName);
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		/// <summary>
		/// This is always set here and never null. Unity's current is null when the scene has no
		/// EventSystem.
		/// </summary>
		public static EventSystem current = new EventSystem();
		public GameObject currentSelectedGameObject;
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent<T0>
	{
		private event UnityAction<T0> listeners;

		public void AddListener(UnityAction<T0> call) { listeners += call; }

		public void Invoke(T0 arg0) { listeners?.Invoke(arg0); }
	}
}
