// Small helpers the scene builders use to make objects, placeholder art and UI in code.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	static partial class Scenes
	{
		// Registers the scenes in build order.
		public static void Register()
		{
			// Scene names and builder methods differ: "ModernArmySniper" is built by Gameplay.
			Engine.RegisterScene("Splash", Splash);
			Engine.RegisterScene("Main", MainScene);
			Engine.RegisterScene("MainMenuNew", MainMenuNew);
			Engine.RegisterScene("ModernArmySniper", Gameplay);
		}

		public static GameObject Go(string name, GameObject parent = null, bool active = true)
		{
			var go = new GameObject(name);
			// Passing false keeps the local position instead of the world one, so a fresh object
			// sits at its parent's origin.
			if (parent != null) go.transform.SetParent(parent.transform, false);
			// New objects start active, so only the inactive case needs a call.
			if (!active) go.SetActive(false);
			return go;
		}

		public static GameObject Ui(string name, GameObject parent = null, bool active = true)
		{
			var go = Go(name, parent, active);
			// Every UI helper goes through this method, and Sized relies on the RectTransform it
			// adds.
			go.AddComponent<RectTransform>();
			return go;
		}

		public static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
		{
			// Even non-UI components made this way, such as ParticleSystem or Canvas, get a
			// RectTransform.
			return Ui(name, parent, active).AddComponent<T>();
		}

		public static Text Txt(string name, GameObject parent, string text = "")
		{
			var t = Add<Text>(name, parent);
			t.text = text;
			return t;
		}

		public static Image Img(string name, GameObject parent, Sprite sprite = null)
		{
			var i = Add<Image>(name, parent);
			i.sprite = sprite;
			return i;
		}

		public static Button Btn(string name, GameObject parent, string label = null)
		{
			var b = Add<Button>(name, parent);
			// The button's Image becomes its target graphic; the "Text" child is added only for a
			// non-null label, so Btn("Grenade", hud) has none.
			b.image = b.gameObject.AddComponent<Image>();
			if (label != null) Txt("Text", b.gameObject, label);
			return b;
		}

		// A centred rect of that width and height.
		public static GameObject Sized(GameObject go, float width, float height)
		{
			var rt = go.GetComponent<RectTransform>();
			// Example: width 600, height 400 gives offsetMin (-300, -200) and offsetMax (300,
			// 200).
			rt.offsetMin = new Vector2(-width / 2, -height / 2);
			rt.offsetMax = new Vector2(width / 2, height / 2);
			return go;
		}

		public static CanvasGroup Group(string name, GameObject parent, float alpha = 0)
		{
			var g = Add<CanvasGroup>(name, parent);
			// With the default alpha of 0, a new group is invisible until something raises its
			// alpha.
			g.alpha = alpha;
			return g;
		}

		/// <summary>
		/// The dictionary is static, so it outlives scene loads within one launch.
		/// </summary>
		static readonly System.Collections.Generic.Dictionary<string, GameObject> prefabs = new System.Collections.Generic.Dictionary<string, GameObject>();

		// A prefab is built once per launch, like an asset, and kept across scene loads.
		public static GameObject Prefab(string name, Action<GameObject> build)
		{
			GameObject go;
			// Unity's == reports a destroyed object as null, so a destroyed prefab is built again
			// instead of being returned.
			if (prefabs.TryGetValue(name, out go) && go != null) return go;
			prefabs[name] = go = Engine.Prefab(name);
			go.AddComponent<RectTransform>();
			// The build callback runs only the first time a name is asked for; a later call with
			// the same name but a different callback gets the first object unchanged.
			build(go);
			return go;
		}

		/// <summary>
		/// Each sprite has a null texture and a 1×1 rect, so only its name tells sprites apart.
		/// </summary>
		public static Sprite Spr(string name) { var s = Sprite.Create(null, new Rect(0, 0, 1, 1), Vector2.zero); s.name = name; return s; }

		public static Sprite[] Sprs(params string[] names) { return Array.ConvertAll(names, Spr); }

		public static AudioClip Clip(string name) { var c = new AudioClip(); c.name = name; return c; }

		/// <summary>
		/// Names are numbered from 0: Clips(2, "moving") gives moving0 and moving1.
		/// </summary>
		public static AudioClip[] Clips(int n, string name) { var a = new AudioClip[n]; for (int i = 0; i < n; i++) a[i] = Clip(name + i); return a; }

		public static Canvas Canvas(string name = "Canvas")
		{
			return Add<Canvas>(name);
		}

		public static Camera MainCamera(string name = "Main Camera")
		{
			var go = Go(name);
			// The "MainCamera" tag is what Unity's Camera.main looks up.
			go.tag = "MainCamera";
			return go.AddComponent<Camera>();
		}
	}
}
