// A plain stand-in of the Unity engine: objects, game objects, components, behaviours and transforms.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum Space { World, Self }

	public class Object
	{
		internal string nm = "";
		internal bool dead;
		public string name
		{
			get { var c = this as Component; return c != null && c.go != null ? c.go.nm : nm; }
			set { var c = this as Component; if (c != null && c.go != null) c.go.nm = value; else nm = value; }
		}
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		internal static bool Alive(Object o) { return (object)o != null && !o.dead; }
		internal Object Copy() { return (Object)MemberwiseClone(); }
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, false, Vector3.zero, Quaternion.identity); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Engine.Clone(original, true, position, rotation); }
		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { if (Alive(obj)) Engine.kills.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
		public static void DontDestroyOnLoad(Object o)
		{
			var g = o as GameObject ?? (o is Component c ? c.go : null);
			// A component or child object marks the root of its whole hierarchy as kept, while
			// Unity accepts only root objects, warns for any other and keeps nothing then.
			if (g != null) g.transform.root.go.keep = true;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type t)
		{
			// Only components are searched, so asking for GameObject gives null here, while Unity
			// finds active game objects too.
			foreach (var c in Engine.comps) if (!c.dead && t.IsInstanceOfType(c) && c.go.activeInHierarchy) return c;
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> comps = new List<Component>();
		internal Transform tr;
		internal bool self = true, keep, hidden;
		public string tag = "Untagged";
		public GameObject() : this("New Game Object") { }
		public GameObject(string name) { nm = name; tr = new Transform(); Attach(tr); Engine.objs.Add(this); }
		internal void Attach(Component c) { c.go = this; comps.Add(c); Engine.comps.Add(c); }
		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return self; } }
		public bool activeInHierarchy { get { return self && !dead && (tr.par == null || tr.par.go.activeInHierarchy); } }
		public void SetActive(bool v) { if (self != v && !dead) { self = v; Engine.Sync(this); } }
		public bool CompareTag(string t) { return tag == t; }
		public T GetComponent<T>() { foreach (var c in comps) if (c is T t) return t; return default(T); }
		public Component GetComponent(Type t) { foreach (var c in comps) if (t.IsInstanceOfType(c)) return c; return null; }
		public T[] GetComponents<T>() { var l = new List<T>(); foreach (var c in comps) if (c is T t) l.Add(t); return l.ToArray(); }
		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy) return default(T);
			foreach (var c in comps) if (c is T t) return t;
			foreach (var k in tr.kids) { var r = k.go.GetComponentInChildren<T>(); if (r != null) return r; }
			return default(T);
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type t)
		{
			if (t == typeof(RectTransform)) return tr as RectTransform ?? Engine.MakeRect(this);
			var c = (Component)Activator.CreateInstance(t, true);
			Attach(c);
			if (!Engine.building) Engine.Sync(c);
			return c;
		}
		public void SendMessage(string m, object v = null, SendMessageOptions o = SendMessageOptions.RequireReceiver) { Engine.Send(this, m, v, o, false); }
		public void SendMessage(string m, SendMessageOptions o) { Engine.Send(this, m, null, o, false); }
		public void BroadcastMessage(string m, object v = null, SendMessageOptions o = SendMessageOptions.RequireReceiver) { Engine.Send(this, m, v, o, true); }
		public void BroadcastMessage(string m, SendMessageOptions o) { Engine.Send(this, m, null, o, true); }
		public static GameObject Find(string n)
		{
			// Only an exact match on the name is tried, while Unity also reads a path with '/' and
			// walks it down the hierarchy.
			foreach (var g in Engine.objs) if (g.nm == n && g.activeInHierarchy) return g;
			return null;
		}
		public static GameObject FindWithTag(string t)
		{
			// Tags are plain strings here, so any tag can be set or searched and an unknown one
			// just finds null, while Unity throws for a tag not defined in its tag list.
			foreach (var g in Engine.objs) if (g.tag == t && g.activeInHierarchy) return g;
			return null;
		}
		public static GameObject FindGameObjectWithTag(string t) { return FindWithTag(t); }
	}

	public class Component : Object
	{
		internal GameObject go;
		internal bool awake, on, started;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.tr; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public bool CompareTag(string t) { return go.tag == t; }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type t) { return go.GetComponent(t); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public void SendMessage(string m, object v = null, SendMessageOptions o = SendMessageOptions.RequireReceiver) { go.SendMessage(m, v, o); }
		public void SendMessage(string m, SendMessageOptions o) { go.SendMessage(m, o); }
		public void BroadcastMessage(string m, object v = null, SendMessageOptions o = SendMessageOptions.RequireReceiver) { go.BroadcastMessage(m, v, o); }
		public void BroadcastMessage(string m, SendMessageOptions o) { go.BroadcastMessage(m, o); }
	}

	public class Behaviour : Component
	{
		internal bool en = true;
		public bool enabled { get { return en; } set { if (en != value) { en = value; if (go != null) Engine.Sync(this); } } }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCo(this, routine, null); }
		public Coroutine StartCoroutine(string method, object value = null)
		{
			var m = Engine.Method(GetType(), method);
			if (m == null) { Debug.LogError("Coroutine '" + method + "' couldn't be started!"); return null; }
			return Engine.StartCo(this, (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }), method);
		}
		public void StopCoroutine(string method) { foreach (var co in Engine.cos) if (co.owner == this && co.name == method) co.done = true; }
		public void StopAllCoroutines() { Engine.StopAll(this, true, false); }
		public void Invoke(string method, float time) { InvokeRepeating(method, time, -1); }
		public void InvokeRepeating(string method, float time, float rate) { Engine.invs.Add(new Engine.Inv { owner = this, name = method, at = Time.time + time, rate = rate }); }
		public void CancelInvoke() { Engine.StopAll(this, false, true); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component
	{
		internal Vector3 lp, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;
		internal Transform par;
		internal List<Transform> kids = new List<Transform>();
		public Transform parent { get { return par; } set { SetParent(value, true); } }
		public Transform root { get { return par == null ? this : par.root; } }
		public int childCount { get { return kids.Count; } }
		public Transform GetChild(int i) { return kids[i]; }
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (!Alive(p)) p = null;
			if (ReferenceEquals(p, par)) return;
			Vector3 wp = position, wsc = lossyScale; Quaternion wr = rotation;
			if (par != null) par.kids.Remove(this);
			par = p;
			if (p != null) p.kids.Add(this);
			if (worldPositionStays) { position = wp; rotation = wr; ls = p == null ? wsc : Div(wsc, p.lossyScale); }
			Engine.Sync(go);
		}
		static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(b.x == 0 ? a.x : a.x / b.x, b.y == 0 ? a.y : a.y / b.y, b.z == 0 ? a.z : a.z / b.z); }
		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 lossyScale { get { return par == null ? ls : Vector3.Scale(par.lossyScale, ls); } }
		public Vector3 position
		{
			get { return par == null ? lp : par.rotation * Vector3.Scale(par.lossyScale, lp) + par.position; }
			set { lp = par == null ? value : Div(Quaternion.Inverse(par.rotation) * (value - par.position), par.lossyScale); }
		}
		public Quaternion rotation
		{
			get { return par == null ? lr : par.rotation * lr; }
			set { lr = par == null ? value : Quaternion.Inverse(par.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public void Translate(Vector3 v, Space s = Space.Self) { position += s == Space.Self ? rotation * v : v; }
		public void Rotate(Vector3 euler, Space s = Space.Self)
		{
			var q = Quaternion.Euler(euler);
			if (s == Space.Self) lr = lr * q; else rotation = q * rotation;
		}
		public void LookAt(Transform t) { LookAt(t.position); }
		public void LookAt(Vector3 p)
		{
			var d = p - position;
			if (d != Vector3.zero) rotation = Quaternion.LookRotation(d);
		}
		public Vector3 InverseTransformDirection(Vector3 v) { return Quaternion.Inverse(rotation) * v; }
	}

	// Kept simple: the rect is centred on the pivot, its size is offsetMax - offsetMin.
	public class RectTransform : Transform
	{
		public Vector2 offsetMin, offsetMax;
		public Vector2 sizeDelta { get { return offsetMax - offsetMin; } }
		/// <summary>
		/// Unity's rect also grows by the anchor spread times the parent's size and starts at minus
		/// pivot times size, so the two agree only with coinciding anchors and a pivot of (0.5,
		/// 0.5).
		/// </summary>
		public Rect rect { get { var s = offsetMax - offsetMin; return new Rect(-s.x / 2, -s.y / 2, s.x, s.y); } }
		public void GetLocalCorners(Vector3[] c)
		{
			var r = rect;
			c[0] = new Vector3(r.xMin, r.yMin); c[1] = new Vector3(r.xMin, r.yMax);
			c[2] = new Vector3(r.xMax, r.yMax); c[3] = new Vector3(r.xMax, r.yMin);
		}
	}
}
