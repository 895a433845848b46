// A plain stand-in of the Unity engine: canvases, UI widgets and UnityEvents.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
	public class Canvas : Behaviour { }

	public class CanvasGroup : Behaviour
	{
		float a = 1;
		public float alpha { get => a; set => a = Mathf.Clamp01(value); }
		public bool interactable = true, blocksRaycasts = true;
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	[Serializable]
	public class UnityEvent
	{
		List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void RemoveListener(UnityAction call) { calls.Remove(call); }
		public void RemoveAllListeners() { calls.Clear(); }
		public void Invoke() { foreach (var c in calls.ToArray()) c(); }
	}

	[Serializable]
	public class UnityEvent<T0>
	{
		List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { calls.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { calls.Remove(call); }
		public void RemoveAllListeners() { calls.Clear(); }
		public void Invoke(T0 arg0) { foreach (var c in calls.ToArray()) c(arg0); }
	}
}

namespace UnityEngine.EventSystems { public class EventSystem : Behaviour { } }

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		float fromA, toA, fadeTime, fadeDuration;
		bool fading, unscaled;

		// Fades color.a to alpha over duration seconds (real time when ignoreTimeScale).
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			// Unity's Graphic.CrossFadeAlpha tweens the CanvasRenderer's alpha and leaves color
			// untouched, but this stub fades color.a itself, which is what the tests read back.
			fromA = color.a; toA = alpha; fadeTime = 0; fadeDuration = duration; unscaled = ignoreTimeScale; fading = true;
			if (duration <= 0) Fade(0);
		}

		void Update() { if (fading) Fade(unscaled ? Time.unscaledDeltaTime : Time.deltaTime); }

		void Fade(float dt)
		{
			fadeTime += dt;
			float t = fadeDuration <= 0 ? 1 : Mathf.Clamp01(fadeTime / fadeDuration);
			color.a = fromA + (toA - fromA) * t;
			if (t >= 1) fading = false;
		}
	}

	public class Text : Graphic { public string text = ""; }

	public class Image : Graphic
	{
		public Sprite sprite;
		float fill = 1;
		public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
		Image img;
		// The target image, or the Image beside it when none was set.
		public Image image { get => img != null ? img : (img = GetComponent<Image>()); set => img = value; }
	}

	public class Button : Selectable
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Slider : Selectable
	{
		float v;
		public float minValue, maxValue = 1;
		public float value { get => v; set => v = Mathf.Clamp(value, minValue, maxValue); }
	}
}
