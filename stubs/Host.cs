// Stand-in for Unity's player loop and engine services: the frame loop with its messages,
// coroutines and box-collider physics, Time, Input, Random, Debug, Resources, PlayerPrefs and
// SceneManager. Host holds the levers that the host program pulls in Unity's place.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public const float FrameSeconds = 0.02f;
		/// <summary>Objects made while this is set are assets (prefabs): outside the scene, with no messages.</summary>
		public static bool AssetMode;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Func<bool>> tweens = new List<Func<bool>>();
		internal static double time, fixedTime, realtime;
		internal static string activeScene, sceneToLoad;
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> pending = new List<MonoBehaviour>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static HashSet<(int, int)> touching = new HashSet<(int, int)>();
		static bool building;
		static long frame;

		public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }
		public static void PrefsFile(string path) { PlayerPrefs.Open(path); }

		/// <summary>Loads a scene now, as at the end of a frame.</summary>
		public static void Load(string name) { sceneToLoad = name; LoadPending(); }

		/// <summary>Runs frames of FrameSeconds for the given real seconds, the mouse held or not.</summary>
		public static void Run(float seconds, bool mouseHeld = false)
		{
			Input.held = mouseHeld;
			for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds / FrameSeconds)); i++) Step(FrameSeconds);
			Input.held = false;
		}

		public static void Step(float seconds)
		{
			frame++;
			realtime += seconds;
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			RunStarts();
			// The fixed step is always FrameSeconds, because Time here has no fixedDeltaTime,
			// whereas in Unity that step can be changed.
			while (fixedTime + FrameSeconds <= time + 1e-9)
			{
				fixedTime += FrameSeconds;
				Broadcast("FixedUpdate");
				Physics();
			}
			RunStarts();
			Broadcast("Update");
			RunRoutines(false);
			foreach (var tick in tweens.ToList()) if (!tick()) tweens.Remove(tick);
			Broadcast("LateUpdate");
			RunRoutines(true);
			foreach (var o in toDestroy.ToList()) Kill(o);
			toDestroy.Clear();
			LoadPending();
		}

		public static void SetField(object target, string field, object value) { Fields(target.GetType()).First(f => f.Name == field).SetValue(target, value); }

		/// <summary>Fills each serialized GameObject or Component field left unset with a new blank
		/// object named after the field, at the scene's root.</summary>
		public static void FillFields(Component c)
		{
			foreach (var f in Fields(c.GetType()).Where(f => !(f.GetValue(c) as Object)))
				if (f.FieldType == typeof(GameObject)) f.SetValue(c, new GameObject(f.Name));
				else if (typeof(Component).IsAssignableFrom(f.FieldType)) f.SetValue(c, new GameObject(f.Name).AddComponent(f.FieldType));
		}

		// ---- messages ---------------------------------------------------------------------------

		static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (var t = type; t != typeof(Object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField)))) yield return f;
		}

		static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var m)) return m;
			for (var t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
			return methods[(type, name)] = m;
		}

		static void Send(MonoBehaviour b, string name, params object[] args)
		{
			var m = Method(b.GetType(), name);
			// A handler whose parameter count differs from the message is skipped, so an
			// OnCollisionEnter declared without its parameter never runs here, though Unity calls
			// it.
			if (m == null || m.GetParameters().Length != args.Length) return;
			try { m.Invoke(b, args); }
			catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
		}

		static bool Active(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

		static void Broadcast(string name)
		{
			foreach (var b in behaviours.ToList()) if (b.started && Active(b)) Send(b, name);
		}

		static void RunStarts()
		{
			for (var ready = Ready(); ready.Count > 0; ready = Ready())
				foreach (var b in ready) { b.started = true; Send(b, "Start"); }
		}
		static List<MonoBehaviour> Ready() => behaviours.Where(b => !b.started && b.awoken && Active(b)).ToList();

		static void Wake(MonoBehaviour b)
		{
			if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
			if (Active(b)) Send(b, "OnEnable");
		}

		internal static void Added(IEnumerable<Component> added)
		{
			var list = added.OfType<MonoBehaviour>().Where(b => !b.gameObject.asset).ToList();
			behaviours.AddRange(list);
			if (building) pending.AddRange(list);
			else foreach (var b in list) if (b.gameObject.activeInHierarchy) Wake(b);
		}

		/// <summary>The behaviours of a hierarchy that now get messages.</summary>
		internal static List<MonoBehaviour> Live(GameObject go) =>
			go.asset || building ? new List<MonoBehaviour>() : go.GetComponentsInChildren<MonoBehaviour>(true).Where(Active).ToList();

		/// <summary>OnDisable for those that stopped getting messages (their coroutines stop when their
		/// object turns inactive), Awake if due and OnEnable for those that started.</summary>
		internal static void Changed(List<MonoBehaviour> before, List<MonoBehaviour> after)
		{
			foreach (var b in before.Except(after))
			{
				if (b.awoken) Send(b, "OnDisable");
				if (!b.gameObject.activeInHierarchy) routines.RemoveAll(r => r.owner == b);
			}
			foreach (var b in after.Except(before)) Wake(b);
		}

		// ---- destruction and scenes ---------------------------------------------------------------

		internal static void Destroy(Object o)
		{
			if (o.dying) return;
			o.dying = true;
			toDestroy.Add(o);
		}

		static void Kill(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				foreach (Transform child in g.transform) Kill(child.gameObject);
				foreach (var c in g.comps.ToList()) Kill(c);
				g.transform.SetParentRaw(null);
				objects.Remove(g);
			}
			else if (o is Component c)
			{
				if (c is MonoBehaviour b)
				{
					if (b.awoken && Active(b)) Send(b, "OnDisable");
					if (b.awoken) Send(b, "OnDestroy");
					behaviours.Remove(b);
					routines.RemoveAll(r => r.owner == b);
				}
				c.gameObject.comps.Remove(c);
			}
			o.destroyed = true;
		}

		static void LoadPending()
		{
			if (sceneToLoad == null) return;
			activeScene = sceneToLoad;
			sceneToLoad = null;
			foreach (var g in objects.Where(g => g.transform.parent == null).ToList()) Kill(g);
			toDestroy.Clear();
			tweens.Clear();
			building = true;
			try { scenes[activeScene](); }
			finally { building = false; }
			foreach (var b in pending.ToList()) if (!b.destroyed && b.gameObject.activeInHierarchy) Wake(b);
			pending.Clear();
		}

		// ---- Instantiate --------------------------------------------------------------------------

		internal static GameObject Clone(GameObject original, Transform parent)
		{
			var map = new Dictionary<Object, Object>();
			var made = new List<Component>();
			var root = CloneTree(original, map, made);
			root.name = original.name + "(Clone)";
			if (parent != null) root.transform.SetParentRaw(parent);
			foreach (var pair in map)
				if (pair.Key is Component src && !(src is Transform))
					foreach (var f in Fields(src.GetType())) f.SetValue(pair.Value, MapValue(f.GetValue(src), map));
			Added(made);
			return root;
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<Component> made)
		{
			var go = new GameObject(src.name) { tag = src.tag };
			go.SetActiveRaw(src.activeSelf);
			var t = go.transform;
			t.localPosition = src.transform.localPosition;
			t.localRotation = src.transform.localRotation;
			t.localScale = src.transform.localScale;
			map[src] = go;
			map[src.transform] = t;
			foreach (var c in src.comps.Where(c => !(c is Transform)))
			{
				// A new instance, so its constructor and field initialisers run.
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(n);
				if (c is Behaviour b) ((Behaviour)n).SetEnabledRaw(b.enabled);
				map[c] = n;
				made.Add(n);
			}
			foreach (Transform child in src.transform) CloneTree(child.gameObject, map, made).transform.SetParentRaw(t);
			return go;
		}

		static object MapValue(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			if (v is IList list && (v is Array || v.GetType().IsGenericType))
			{
				var copy = v is Array a ? (IList)a.Clone() : (IList)Activator.CreateInstance(v.GetType());
				for (int i = 0; i < list.Count; i++)
					if (v is Array) copy[i] = MapValue(list[i], map); else copy.Add(MapValue(list[i], map));
				return copy;
			}
			// Any other reference, such as an instance of a [Serializable] class or a list of
			// them, is shared with the original here, whereas Unity's Instantiate gives the clone
			// its own copy.
			return v;
		}

		// ---- physics ------------------------------------------------------------------------------

		static void Physics()
		{
			// Any pair of enabled colliders on different roots whose bounds overlap gets a
			// message, with no Rigidbody needed, unlike Unity. Only the Enter messages are sent,
			// never Stay or Exit, and nothing is moved or pushed apart.
			var colliders = objects.Where(g => !g.dying && g.activeInHierarchy)
				.SelectMany(g => g.comps.OfType<Collider>()).Where(c => c.enabled && !c.dying)
				.Select(c => (c, c.bounds)).ToList();
			var now = new HashSet<(int, int)>();
			var entered = new List<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					var (a, ab) = colliders[i];
					var (b, bb) = colliders[j];
					if (a.transform.root == b.transform.root || !ab.Intersects(bb)) continue;
					var key = (Math.Min(a.id, b.id), Math.Max(a.id, b.id));
					now.Add(key);
					if (!touching.Contains(key)) entered.Add((a, b));
				}
			touching = now;
			foreach (var (a, b) in entered)
				if (a.isTrigger || b.isTrigger) { SendTo(a.gameObject, "OnTriggerEnter", b); SendTo(b.gameObject, "OnTriggerEnter", a); }
				else { SendTo(a.gameObject, "OnCollisionEnter", new Collision(b.gameObject)); SendTo(b.gameObject, "OnCollisionEnter", new Collision(a.gameObject)); }
		}

		static void SendTo(GameObject g, string name, object arg)
		{
			foreach (var b in g.comps.OfType<MonoBehaviour>().ToList()) if (b.awoken && Active(b)) Send(b, name, arg);
		}

		// ---- coroutines ---------------------------------------------------------------------------

		class Routine
		{
			public MonoBehaviour owner;
			public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public object wait;
			public long frame;
			public double due;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var r = new Routine { owner = owner };
			r.stack.Push(routine);
			routines.Add(r);
			Advance(r);
			return new Coroutine();
		}

		static void Advance(Routine r)
		{
			while (r.stack.Count > 0)
			{
				var top = r.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Console.WriteLine(e); break; }
				if (!moved) { r.stack.Pop(); continue; }
				// A nested IEnumerator runs to its end before the outer one goes on.
				if (top.Current is IEnumerator nested) { r.stack.Push(nested); continue; }
				r.wait = top.Current;
				r.frame = frame;
				r.due = r.wait is WaitForSeconds w ? time + w.seconds : r.wait is WaitForSecondsRealtime rw ? realtime + rw.seconds : 0;
				return;
			}
			routines.Remove(r);
		}

		static bool Due(Routine r, bool endOfFrame)
		{
			if (r.wait is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame || r.frame == frame) return false;
			switch (r.wait)
			{
				case WaitForSeconds _: return time + 1e-6 >= r.due;
				case WaitForSecondsRealtime _: return realtime + 1e-6 >= r.due;
				case WaitWhile w: return !w.predicate();
				// Anything else, a yielded Coroutine included, resumes on the next frame, whereas
				// Unity waits for a yielded Coroutine to finish.
				default: return true;
			}
		}

		static void RunRoutines(bool endOfFrame)
		{
			foreach (var r in routines.ToList()) if (routines.Contains(r) && Due(r, endOfFrame)) Advance(r);
		}
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForSecondsRealtime
	{
		internal readonly float seconds;
		public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitWhile
	{
		internal readonly Func<bool> predicate;
		public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float fixedTime => (float)Host.fixedTime;
		public static float timeScale { get; set; } = 1f;
	}

	public static class Input
	{
		internal static bool held;
		/// <summary>
		/// Only the left button (0) can read as held. Any other button always gives false.
		/// </summary>
		public static bool GetMouseButton(int button) => button == 0 && held;
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		public static void InitState(int seed) { rng = new System.Random(seed); }
		/// <summary>
		/// NextDouble stays below 1, so max itself never comes back here, though Unity's float
		/// Range can return it.
		/// </summary>
		public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
		public static int Range(int min, int max) => max > min ? rng.Next(min, max) : min;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		// The game's art is missing: each path gives a blank placeholder prefab named after it.
		public static Object Load(string path)
		{
			if (loaded.TryGetValue(path, out var o)) return o;
			bool assetMode = Host.AssetMode;
			Host.AssetMode = true;
			try { return loaded[path] = new GameObject(path.Split('/').Last()); }
			finally { Host.AssetMode = assetMode; }
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		static string file;

		internal static void Open(string path)
		{
			file = path;
			values.Clear();
			if (File.Exists(path))
				foreach (var line in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(p => p.Length == 2)) values[line[0]] = line[1];
		}
		/// <summary>
		/// A value stored with SetString that parses as an int is returned here, whereas Unity
		/// keeps int and string entries apart.
		/// </summary>
		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue;
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) ? v : defaultValue;
		public static void SetString(string key, string value) { Set(key, value); }
		public static void DeleteAll() { values.Clear(); Save(); }

		/// <summary>
		/// Tabs and newlines become spaces, and the file is rewritten on every set, whereas Unity
		/// keeps strings as given and writes them at Save or quit.
		/// </summary>
		static void Set(string key, string value) { values[key] = value.Replace('\t', ' ').Replace('\n', ' '); Save(); }
		static void Save() { if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value)); }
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
		public static void LoadScene(string sceneName) { Host.sceneToLoad = sceneName; }
		public static Scene GetActiveScene() => new Scene { name = Host.activeScene };
		// The only scene goes when the next one loads.
		public static void UnloadSceneAsync(Scene scene) { }
	}
}
