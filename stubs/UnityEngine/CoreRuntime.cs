// A plain stand-in of the Unity engine: the runtime (life cycle, frame loop, coroutines, scenes, cloning).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float s;
		public WaitForSeconds(float seconds) { s = seconds; }
	}
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string name;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done, eof;
		internal object wait;
		internal float until;
		internal int frame;
	}

	public class AsyncOperation : YieldInstruction
	{
		internal int scene, frames;
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float smoothDeltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float fixedDeltaTime { get; set; }
		public static float timeScale { get; set; }
	}

	public static class Engine
	{
		internal class Inv { internal MonoBehaviour owner; internal string name; internal float at, rate; }
		internal static List<GameObject> objs = new List<GameObject>();
		internal static List<Component> comps = new List<Component>();
		internal static List<Coroutine> cos = new List<Coroutine>();
		internal static List<Inv> invs = new List<Inv>();
		internal static List<KeyValuePair<Object, float>> kills = new List<KeyValuePair<Object, float>>();
		internal static List<AsyncOperation> loads = new List<AsyncOperation>();
		internal static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), nextKeys = new HashSet<KeyCode>();
		internal static Touch[] touches = new Touch[0];
		internal static bool building;
		internal static int frame, scene = -1, pending = -1;
		static GameObject holder;
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
		const float Step = 1f / 30f, Eps = 1e-4f; // Eps: float sums of 1/30 s land a hair short

		public static bool QuitRequested { get; private set; }

		public static void Reset(string persistentDataPath)
		{
			foreach (var g in objs) g.dead = true;
			foreach (var c in comps) c.dead = true;
			objs.Clear(); comps.Clear(); cos.Clear(); invs.Clear(); kills.Clear(); loads.Clear(); scenes.Clear();
			keys.Clear(); nextKeys.Clear(); touches = new Touch[0];
			holder = null; building = false; frame = 0; scene = pending = -1; QuitRequested = false;
			Time.time = Time.deltaTime = Time.unscaledDeltaTime = Time.smoothDeltaTime = Time.realtimeSinceStartup = Time.timeSinceLevelLoad = 0;
			Time.fixedDeltaTime = 0.02f; Time.timeScale = 1;
			Application.persistentDataPath = persistentDataPath;
			PlayerPrefs.Load();
		}

		public static void RegisterScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		public static void PressKey(KeyCode key) { nextKeys.Add(key); }

		public static void SetTouches(params Touch[] t) { touches = t ?? new Touch[0]; }

		public static void Quit()
		{
			foreach (var c in comps.ToArray()) if (!c.dead && c.awake) Call(c, "OnApplicationQuit");
			QuitRequested = true;
		}

		public static IEnumerable<GameObject> Roots { get { return objs.Where(g => !g.dead && g.tr.par == null && !g.hidden).ToList(); } }

		public static GameObject Prefab(string name)
		{
			if (!Object.Alive(holder)) holder = new GameObject("Prefabs") { self = false, keep = true, hidden = true };
			var g = new GameObject(name);
			g.tr.par = holder.tr; holder.tr.kids.Add(g.tr);
			return g;
		}

		public static void Frame()
		{
			frame++;
			keys = nextKeys; nextKeys = new HashSet<KeyCode>();
			// Every frame advances by a fixed 1/30 second whatever the real time taken, unlike
			// Unity, where deltaTime is the measured frame time; smoothDeltaTime here is not
			// smoothed either.
			Time.realtimeSinceStartup += Step; Time.unscaledDeltaTime = Step;
			Time.smoothDeltaTime = Time.deltaTime = Step * Time.timeScale;
			Time.time += Time.deltaTime; Time.timeSinceLevelLoad += Time.deltaTime;
			Pass(null);
			// FixedUpdate runs exactly once per frame when time is not stopped, and fixedDeltaTime
			// is never read, unlike Unity, which runs it zero or more times a frame to keep a
			// fixed step.
			if (Time.timeScale > 0) Pass("FixedUpdate");
			Pass("Update");
			Resume(false);
			foreach (var i in invs.ToArray())
			{
				if (!invs.Contains(i) || Time.time + Eps < i.at) continue;
				if (i.rate > 0) i.at += i.rate; else invs.Remove(i);
				if (Object.Alive(i.owner)) Call(i.owner, i.name);
			}
			Pass("LateUpdate");
			Resume(true);
			foreach (var k in kills.ToArray())
				if (Time.time + Eps >= k.Value) { kills.Remove(k); Kill(k.Key); }
			Sweep();
			if (pending >= 0) { int s = pending; pending = -1; Load(s); }
			foreach (var op in loads.ToArray())
			{
				// An asynchronous load always takes six frames here: progress climbs by 0.18 a
				// frame for five frames, then the scene loads and progress jumps to 1, whereas in
				// Unity the duration and progress follow the real loading work.
				if (++op.frames <= 5) { op.progress = 0.18f * op.frames; continue; }
				loads.Remove(op);
				Load(op.scene);
				op.isDone = true; op.progress = 1;
			}
			keys.Clear();
		}

		// Start (when msg is null) or a per-frame message, to every component that is awake, active and enabled.
		static void Pass(string msg)
		{
			foreach (var c in comps.ToArray())
			{
				if (!c.on || c.dead) continue;
				if (!c.started)
				{
					c.started = true;
					if (Call(c, "Start") is IEnumerator e && c is MonoBehaviour m) StartCo(m, e, "Start");
				}
				if (msg != null && c.on && !c.dead) Call(c, msg);
			}
		}

		internal static MethodInfo Method(Type type, string name)
		{
			var key = new KeyValuePair<Type, string>(type, name);
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (var t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			return methods[key] = m;
		}

		internal static object Call(Component c, string name, object arg = null)
		{
			var m = Method(c.GetType(), name);
			if (m == null) return null;
			try { return m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Report(c.GetType().Name, name, e.InnerException); }
			catch (ArgumentException e) { Report(c.GetType().Name, name, e); }
			return null;
		}

		static void Report(string type, string method, Exception e)
		{
			Console.WriteLine("Exception in " + type + "." + method + ": " + e.Message);
			if (e.StackTrace != null) Console.WriteLine(e.StackTrace.Split('\n')[0].TrimEnd());
		}

		internal static void Send(GameObject g, string m, object v, SendMessageOptions o, bool down)
		{
			bool any = false;
			SendTo(g, m, v, down, ref any);
			if (!any && o == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + m + " has no receiver!");
		}

		static void SendTo(GameObject g, string m, object v, bool down, ref bool any)
		{
			if (!g.activeInHierarchy) return;
			foreach (var c in g.comps.ToArray())
				if (!c.dead && Method(c.GetType(), m) != null) { any = true; Call(c, m, v); }
			if (down) foreach (var k in g.tr.kids.ToArray()) SendTo(k.go, m, v, true, ref any);
		}

		// Life cycle: Awake the first time the component is active in the hierarchy (not while a
		// scene is being built), then OnEnable/OnDisable on every change of active-and-enabled.
		internal static void Sync(Component c)
		{
			if (c.dead) return;
			bool act = c.go.activeInHierarchy;
			if (act && !c.awake)
			{
				if (building) return;
				c.awake = true;
				Call(c, "Awake");
				if (c.dead) return;
				act = c.go.activeInHierarchy;
			}
			bool on = act && c.awake && (!(c is Behaviour b) || b.en);
			if (on != c.on) { c.on = on; Call(c, on ? "OnEnable" : "OnDisable"); }
			if (!act && c is MonoBehaviour mb) StopAll(mb, true, true);
		}

		internal static void Sync(GameObject g)
		{
			foreach (var c in g.comps.ToArray()) Sync(c);
			foreach (var k in g.tr.kids.ToArray()) Sync(k.go);
		}

		internal static void StopAll(MonoBehaviour m, bool routines, bool invokes)
		{
			if (routines) foreach (var co in cos) if (co.owner == m) co.done = true;
			if (invokes) invs.RemoveAll(i => i.owner == m);
		}

		internal static Coroutine StartCo(MonoBehaviour m, IEnumerator e, string name)
		{
			if (e == null) return null;
			if (!m.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + m.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = m, name = name };
			co.stack.Push(e);
			cos.Add(co);
			Run(co);
			return co;
		}

		static void Run(Coroutine co)
		{
			while (!co.done)
			{
				var e = co.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception x)
				{
					var n = e.GetType().Name;
					Report(co.owner.GetType().Name, n.StartsWith("<") ? n.Substring(1, n.IndexOf('>') - 1) : n, x);
					co.done = true;
					return;
				}
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) co.done = true;
					continue;
				}
				var y = e.Current;
				if (y is IEnumerator sub) { co.stack.Push(sub); continue; }
				co.wait = y; co.frame = frame; co.eof = y is WaitForEndOfFrame;
				co.until = y is WaitForSeconds w ? Time.time + w.s : 0;
				return;
			}
		}

		static void Resume(bool endOfFrame)
		{
			foreach (var co in cos.ToArray())
			{
				if (co.done || co.eof != endOfFrame || !Object.Alive(co.owner)) continue;
				var w = co.wait;
				bool ready = endOfFrame || (frame > co.frame && (w is WaitForSeconds ? Time.time + Eps >= co.until
					: w is Coroutine c ? c.done : w is WWW www ? www.isDone : w is AsyncOperation a ? a.isDone : true));
				if (ready) Run(co);
			}
			cos.RemoveAll(co => co.done);
		}

		// Destroy: OnDisable, then OnDestroy, through the whole hierarchy.
		internal static void Kill(Object o)
		{
			if (!Object.Alive(o)) return;
			var g = o as GameObject;
			var c = o as Component;
			if (g != null)
			{
				Down(g); Bury(g);
				if (g.tr.par != null) g.tr.par.kids.Remove(g.tr);
			}
			else if (c != null && !(c is Transform))
			{
				if (c.on) { c.on = false; Call(c, "OnDisable"); }
				if (c is MonoBehaviour m) StopAll(m, true, true);
				if (c.awake) Call(c, "OnDestroy");
				c.dead = true;
				c.go.comps.Remove(c);
			}
			else if (c == null) o.dead = true;
		}

		static void Down(GameObject g)
		{
			foreach (var c in g.comps.ToArray())
			{
				if (c.on) { c.on = false; Call(c, "OnDisable"); }
				if (c is MonoBehaviour m) StopAll(m, true, true);
			}
			foreach (var k in g.tr.kids.ToArray()) Down(k.go);
		}

		static void Bury(GameObject g)
		{
			foreach (var c in g.comps.ToArray()) { if (c.awake) Call(c, "OnDestroy"); c.dead = true; }
			g.dead = true;
			foreach (var k in g.tr.kids.ToArray()) Bury(k.go);
		}

		static void Sweep() { objs.RemoveAll(g => g.dead); comps.RemoveAll(c => c.dead); }

		internal static int SceneIndex(string name)
		{
			int i = scenes.FindIndex(s => s.Key == name);
			if (i < 0) Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			return i;
		}

		internal static AsyncOperation LoadAsync(int i)
		{
			if (i < 0 || i >= scenes.Count) return null;
			var op = new AsyncOperation { scene = i };
			loads.Add(op);
			return op;
		}

		static void Load(int i)
		{
			foreach (var g in objs.ToArray()) if (!g.dead && g.tr.par == null && !g.keep) Kill(g);
			Sweep();
			scene = i;
			Time.timeSinceLevelLoad = 0;
			building = true;
			try { scenes[i].Value(); }
			catch (Exception e) { Report("Scene", scenes[i].Key, e); }
			finally { building = false; }
			foreach (var c in comps.ToArray()) if (!c.awake) Sync(c);
			foreach (var c in comps.ToArray()) if (!c.dead && c.go.activeInHierarchy) Call(c, "OnLevelWasLoaded", i);
		}

		internal static RectTransform MakeRect(GameObject g)
		{
			var o = g.tr;
			var r = new RectTransform { lp = o.lp, lr = o.lr, ls = o.ls, par = o.par, kids = o.kids, go = g };
			foreach (var k in r.kids) k.par = r;
			if (o.par != null) o.par.kids[o.par.kids.IndexOf(o)] = r;
			g.comps[g.comps.IndexOf(o)] = r;
			comps[comps.IndexOf(o)] = r;
			g.tr = r;
			o.dead = true;
			return r;
		}

		// Instantiate: a deep copy of the hierarchy; references into it are pointed at the copies.
		internal static Object Clone(Object o, bool place, Vector3 p, Quaternion r)
		{
			var g = o as GameObject ?? (o is Component oc ? oc.go : null);
			if (g == null) { var n = o.Copy(); n.nm = o.nm + "(Clone)"; n.dead = false; return n; }
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<Component>();
			var root = CloneGo(g, null, map, pairs);
			root.nm = g.nm + "(Clone)";
			root.tr.lp = place ? p : g.tr.position;
			root.tr.lr = place ? r : g.tr.rotation;
			foreach (var c in pairs) CopyFields(c, map[c], c.GetType(), map);
			Sync(root);
			return o is GameObject ? root : (Object)map[o];
		}

		static GameObject CloneGo(GameObject s, Transform parent, Dictionary<object, object> map, List<Component> pairs)
		{
			var d = new GameObject(s.nm) { self = s.self, tag = s.tag };
			if (s.tr is RectTransform sr) { var dr = MakeRect(d); dr.offsetMin = sr.offsetMin; dr.offsetMax = sr.offsetMax; }
			d.tr.lp = s.tr.lp; d.tr.lr = s.tr.lr; d.tr.ls = s.tr.ls;
			if (parent != null) { d.tr.par = parent; parent.kids.Add(d.tr); }
			map[s] = d; map[s.tr] = d.tr;
			foreach (var c in s.comps.ToArray())
			{
				if (c is Transform || c.dead) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				d.Attach(n);
				map[c] = n;
				pairs.Add(c);
				if (c is Behaviour b) ((Behaviour)n).en = b.en;
			}
			foreach (var k in s.tr.kids.ToArray()) CloneGo(k.go, d.tr, map, pairs);
			return d;
		}

		static void CopyFields(object s, object d, Type type, Dictionary<object, object> map)
		{
			// All instance fields below the engine base classes are copied, private and
			// non-serialized ones included, unlike Unity's Instantiate, which copies only
			// serialized fields.
			for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(d, Map(f.GetValue(s), map));
		}

		static object Map(object v, Dictionary<object, object> map)
		{
			if (v == null || v is Object && !map.ContainsKey(v)) return v;
			var t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string) return v;
			object n;
			if (map.TryGetValue(v, out n)) return n;
			if (v is Array a)
			{
				var na = (Array)a.Clone();
				map[v] = na;
				for (int i = 0; i < a.Length; i++) na.SetValue(Map(a.GetValue(i), map), i);
				return na;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var l = (IList)Activator.CreateInstance(t);
				map[v] = l;
				foreach (var x in (IList)v) l.Add(Map(x, map));
				return l;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly)
			{
				n = RuntimeHelpers.GetUninitializedObject(t);
				if (!t.IsValueType) map[v] = n;
				CopyFields(v, n, t, map);
				return n;
			}
			// Any other object, such as a dictionary or a class without [Serializable], is shared
			// by reference between original and copy, where Unity would not copy it at all.
			return v;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
	}

	public static class SceneManager
	{
		public static void LoadScene(string name) { LoadScene(Engine.SceneIndex(name)); }
		/// <summary>
		/// An index outside the registered scenes is dropped without a message, unlike Unity, which
		/// logs an error.
		/// </summary>
		public static void LoadScene(int index) { if (index >= 0 && index < Engine.scenes.Count) Engine.pending = index; }
		public static AsyncOperation LoadSceneAsync(string name) { return Engine.LoadAsync(Engine.SceneIndex(name)); }
		public static AsyncOperation LoadSceneAsync(int index) { return Engine.LoadAsync(index); }
		// Indexes the loaded scenes, as Unity does: here the one scene loaded.
		public static Scene GetSceneAt(int index)
		{
			if (index != 0 || Engine.scene < 0) throw new ArgumentException("Index out of range: " + index);
			return new Scene { name = Engine.scenes[Engine.scene].Key, buildIndex = Engine.scene };
		}
	}

	public static class SceneUtility
	{
		/// <summary>
		/// The path is built from the registered scene name under a fixed Assets/Scenes folder, not
		/// read from build settings, and an unknown index gives an empty string.
		/// </summary>
		public static string GetScenePathByBuildIndex(int index) { return index >= 0 && index < Engine.scenes.Count ? "Assets/Scenes/" + Engine.scenes[index].Key + ".unity" : ""; }
	}
}
