// A plain stand-in of the Unity engine: sound, particles, animation, cameras, lights and render assets keep state only.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying;
		/// <summary>
		/// Nothing is played and isPlaying stays true until Stop, unlike Unity, where it turns
		/// false when the clip ends; the one-shot methods do nothing.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip, float volumeScale = 1) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public float time; // playback position in seconds
		public void Play(bool withChildren = true) { Each(transform, withChildren, p => p.isPlaying = true); }
		public void Stop(bool withChildren = true) { Each(transform, withChildren, p => p.isPlaying = false); }
		// Fast-forwards by t seconds (from the start when restart) and leaves the system paused, as Unity does.
		public void Simulate(float t, bool withChildren = true, bool restart = true) { Each(transform, withChildren, p => { p.isPlaying = false; p.time = restart ? t : p.time + t; }); }
		static void Each(Transform t, bool children, Action<ParticleSystem> f)
		{
			var p = t.GetComponent<ParticleSystem>();
			if (p != null) f(p);
			if (children) for (int i = 0; i < t.childCount; i++) Each(t.GetChild(i), true, f);
		}
	}

	public class AnimationClip : Object { }

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public List<AnimationClip> clips = new List<AnimationClip>();
		string playing;
		public void AddClip(AnimationClip c, string newName) { c.name = newName; clips.Add(c); }
		public AnimationClip GetClip(string name) => clips.Find(c => c != null && c.name == name);
		public void CrossFade(string animation) { playing = animation; }
		/// <summary>
		/// Stays true until another CrossFade, since nothing here ever finishes an animation.
		/// </summary>
		public bool IsPlaying(string name) => playing == name;
	}

	public class Animator : Behaviour
	{
		public string lastTrigger;
		public void SetTrigger(string name) { lastTrigger = name; }
	}

	public class Camera : Behaviour
	{
		static readonly List<Camera> live = new List<Camera>();
		public float fieldOfView = 60;
		void OnEnable() { live.Remove(this); live.Add(this); }
		void OnDisable() { live.Remove(this); }
		// The first enabled, active camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				live.RemoveAll(c => c == null);
				return live.Find(c => c.enabled && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera");
			}
		}
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1;
	}

	public class Texture : Object { public int width, height; }

	public class Texture2D : Texture
	{
		public byte[] bytes;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		/// <summary>
		/// Both do nothing here; in Unity ReadPixels copies screen pixels and Apply uploads them.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
		// Keeps the bytes; a PNG gives its size.
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length == 0) return false;
			bytes = data;
			if (data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
				height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			}
			return true;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect };
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Material() { }
		public Material(Material source) { name = source.name; mainTexture = source.mainTexture; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] mats = new Material[1];
		public Material material { get => mats.Length > 0 ? mats[0] : null; set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; } }
		// A copy, as in Unity: change the array and assign it back.
		public Material[] materials { get => (Material[])mats.Clone(); set => mats = (Material[])value.Clone(); }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
}
