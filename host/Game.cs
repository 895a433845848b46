// The host: plays Unity's part. It registers the scenes, starts the game, runs the frame loop and
// passes a player's commands (the command loop in Program and the tests both drive this class).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public class Game
	{
		public const float FrameTime = 1f / 30f;
		static Dictionary<FieldInfo, object> statics;
		public string DataDir { get; private set; }

		public Game(string dataDir) { DataDir = dataDir; }

		public bool Quitted { get { return Engine.QuitRequested; } }

		// A new launch of the app: a clear engine, the scripts' static fields at their defaults,
		// the scenes registered in build order, then Splash.
		public void Start()
		{
			System.IO.Directory.CreateDirectory(DataDir);
			ResetStatics();
			Engine.Reset(DataDir);
			Scenes.Register();
			SceneManager1Load("Splash");
		}

		static void SceneManager1Load(string name) { UnityEngine.SceneManagement.SceneManager.LoadScene(name); Engine.Frame(); }

		public void Wait(float seconds)
		{
			for (int i = 0, n = Mathf.RoundToInt(seconds / FrameTime); i < n && !Quitted; i++) Engine.Frame();
		}

		public void Quit() { if (!Quitted) Engine.Quit(); }

		static IEnumerable<Type> ScriptTypes()
		{
			foreach (var asm in new[] { typeof(GameController).Assembly, typeof(FPSPlayer).Assembly })
				foreach (var t in asm.GetTypes())
				{
					if (!t.IsGenericTypeDefinition) yield return t;
					for (var b = t.BaseType; b != null; b = b.BaseType)
						if (b.IsGenericType && !b.ContainsGenericParameters) yield return b;
				}
		}

		// Static fields are read once, before any script runs, and put back at every start.
		static void ResetStatics()
		{
			if (statics == null)
			{
				statics = new Dictionary<FieldInfo, object>();
				foreach (var t in ScriptTypes().Distinct())
					foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsLiteral && !f.IsInitOnly) statics[f] = f.GetValue(null);
			}
			foreach (var kv in statics) kv.Key.SetValue(null, kv.Value);
		}

		// The active GameObject of that name, or of that path A/B/C.
		public GameObject Find(string path)
		{
			var parts = path.Split('/');
			foreach (var go in Active())
				if (go.name == parts[parts.Length - 1] && PathEndsWith(go, parts)) return go;
			return null;
		}

		static bool PathEndsWith(GameObject go, string[] parts)
		{
			var t = go.transform;
			for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
				if (t == null || t.gameObject.name != parts[i]) return false;
			return true;
		}

		public static IEnumerable<GameObject> Active(GameObject root = null)
		{
			var stack = new Stack<Transform>();
			var roots = root != null ? new[] { root } : Engine.Roots.ToArray();
			foreach (var r in roots.Reverse()) stack.Push(r.transform);
			while (stack.Count > 0)
			{
				var t = stack.Pop();
				if (!t.gameObject.activeSelf) continue;
				yield return t.gameObject;
				for (int i = t.childCount - 1; i >= 0; i--) stack.Push(t.GetChild(i));
			}
		}

		GameObject Need(string name)
		{
			var go = Find(name);
			if (go == null) throw new ArgumentException("no active object " + name);
			return go;
		}

		// A scene button's persistent call, or Unity's SendMessage: METHOD on every component of
		// OBJECT that has it, whatever its access. Returns the printed results of non-void calls.
		public string Tap(string obj, string method, string arg = null)
		{
			var sb = new StringBuilder();
			bool found = false;
			foreach (var c in Need(obj).GetComponents<Component>())
			{
				var m = FindMethod(c.GetType(), method, arg != null);
				if (m == null) continue;
				found = true;
				var ps = m.GetParameters();
				var args = ps.Length == 0 ? new object[0] : new[] { Convert(arg, ps[0].ParameterType) };
				object r;
				try { r = m.Invoke(c, args); }
				catch (TargetInvocationException e) { Console.WriteLine("Exception in " + c.GetType().Name + "." + method + ": " + e.InnerException.Message); continue; }
				if (r is IEnumerator && c is MonoBehaviour mb) mb.StartCoroutine((IEnumerator)r);
				else if (m.ReturnType != typeof(void)) sb.AppendLine(System.Convert.ToString(r, CultureInfo.InvariantCulture));
			}
			if (!found) throw new ArgumentException("no method " + method + " on " + obj);
			return sb.ToString();
		}

		static MethodInfo FindMethod(Type t, string name, bool withArg)
		{
			for (; t != null; t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == (withArg ? 1 : 0)) return m;
			return null;
		}

		object Convert(string arg, Type type)
		{
			if (type == typeof(string)) return arg;
			if (type == typeof(int)) return int.Parse(arg, CultureInfo.InvariantCulture);
			if (type == typeof(float)) return float.Parse(arg, CultureInfo.InvariantCulture);
			if (type == typeof(bool)) return bool.Parse(arg);
			if (type.IsEnum) return Enum.Parse(type, arg);
			if (type == typeof(Collision)) return new Collision(Need(arg));
			if (type == typeof(GameObject)) return Need(arg);
			if (typeof(Component).IsAssignableFrom(type)) return Need(arg).GetComponent(type);
			throw new ArgumentException("cannot pass " + type.Name);
		}

		public void Click(string button)
		{
			var b = Need(button).GetComponent<Button>();
			if (b == null) throw new ArgumentException(button + " is no button");
			b.onClick.Invoke();
		}

		public void Key(string key) { Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), key)); Engine.Frame(); }

		// One finger touches at (x1,y1), moves to (x2,y2) over ten frames, then lifts.
		public void Drag(float x1, float y1, float x2, float y2)
		{
			var step = new Vector2((x2 - x1) / 10, (y2 - y1) / 10);
			Touch(new Vector2(x1, y1), Vector2.zero, TouchPhase.Began);
			for (int i = 1; i <= 10; i++) Touch(new Vector2(x1, y1) + step * i, step, TouchPhase.Moved);
			Touch(new Vector2(x2, y2), Vector2.zero, TouchPhase.Ended);
			Engine.SetTouches();
		}

		static void Touch(Vector2 pos, Vector2 delta, TouchPhase phase)
		{
			var t = new Touch();
			t.fingerId = 0; t.position = pos; t.deltaPosition = delta; t.phase = phase;
			Engine.SetTouches(t);
			Engine.Frame();
		}

		// What the weapon's shot (the FPS kit's, not in the project) does at OBJECT: the animals are
		// alerted, and the main camera's bullet camera SCRIPT flies a bullet from a muzzle just in
		// front of the camera to the object.
		public void Shoot(string obj, string script = null)
		{
			var go = Need(obj);
			var cam = Camera.main.transform;
			Vector3 muzzle = cam.position + cam.forward, at = go.transform.position, dir = (at - muzzle).normalized;
			float d = Vector3.Distance(muzzle, at);
			Animal.Alert = true;
			if (script == null || script == "SlomoSniperX") cam.GetComponent<SlomoSniperX>().MakeAction(go, d, at, muzzle, dir);
			else if (script == "SlowMotionEffect") cam.GetComponent<SlowMotionEffect>().MakeAction(go, d, at, muzzle, dir);
			else throw new ArgumentException("no bullet camera " + script);
		}

		// One line per active GameObject below OBJECT (all roots when omitted).
		public string Show(string obj = null)
		{
			var sb = new StringBuilder();
			foreach (var go in Active(obj == null ? null : Need(obj)))
			{
				sb.Append(PathOf(go));
				foreach (var c in go.GetComponents<Component>())
				{
					if (c is Text tx) sb.Append(" Text \"" + tx.text + "\"");
					else if (c is Image im) sb.Append(" Image fill " + F(im.fillAmount) + (im.sprite != null ? " sprite " + im.sprite.name : ""));
					else if (c is CanvasGroup cg) sb.Append(" alpha " + F(cg.alpha));
					else if (c is Button b) sb.Append(" Button " + (b.interactable ? "interactable" : "not interactable"));
					else if (c is ParticleSystem ps && ps.isPlaying) sb.Append(" playing");
					else if (c is Camera cam) sb.Append(cam.enabled ? " camera on" : " camera off");
				}
				var t = go.transform;
				if (t.position != Vector3.zero) sb.Append(" position " + t.position);
				if (t.rotation.eulerAngles != Vector3.zero) sb.Append(" rotation " + t.rotation.eulerAngles);
				sb.AppendLine();
			}
			return sb.ToString();
		}

		public static string PathOf(GameObject go)
		{
			var s = go.name;
			for (var t = go.transform.parent; t != null; t = t.parent) s = t.gameObject.name + "/" + s;
			return s;
		}

		static string F(float f) { return f.ToString("0.##", CultureInfo.InvariantCulture); }
	}
}
