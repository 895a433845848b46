// Plain stand-in of the LeanTween plugin: each tween is a small component on the tweened object, driven by its Update.
using UnityEngine;

public enum LeanTweenType { linear, easeOutBack, easeInOutBack, easeInBounce }

public static class LeanTween
{
	static LTDescr Add(GameObject go, int kind, Vector3 to, float time, float angle = 0f)
	{
		LTDescr d = go.AddComponent<LTDescr>();
		d.kind = kind; d.to = to; d.time = time; d.angle = angle;
		return d;
	}
	public static LTDescr move(GameObject go, Vector3 to, float time) { return Add(go, 0, to, time); }
	/// <summary>
	/// The RectTransform is tweened by its localPosition here, where LeanTween tweens its
	/// anchoredPosition3D, so a target meant as an anchored position lands elsewhere unless the two
	/// coincide.
	/// </summary>
	public static LTDescr move(RectTransform rect, Vector3 to, float time) { return Add(rect.gameObject, 1, to, time); }
	public static LTDescr scale(GameObject go, Vector3 to, float time) { return Add(go, 2, to, time); }
	public static LTDescr rotateAround(GameObject go, Vector3 axis, float degrees, float time) { return Add(go, 3, axis, time, degrees); }
}

// kind: 0 world position, 1 local position (RectTransform), 2 local scale, 3 turn about a local axis ("to").
public class LTDescr : MonoBehaviour
{
	internal int kind, repeat = 1;
	internal Vector3 to, from;
	internal float time, angle, delay, passed;
	Quaternion startRotation;
	LeanTweenType ease;
	bool started;

	public LTDescr setEase(LeanTweenType type) { ease = type; return this; }
	public LTDescr setDelay(float seconds) { delay = seconds; return this; }
	// -1 loops forever; n plays n times, each from the start.
	public LTDescr setRepeat(int count) { repeat = count; return this; }

	void Update()
	{
		if (delay > 0f) { delay -= Time.deltaTime; return; }
		if (!started)
		{
			started = true;
			from = kind == 0 ? transform.position : kind == 1 ? transform.localPosition : transform.localScale;
			startRotation = transform.localRotation;
		}
		passed += Time.deltaTime;
		float t = passed >= time ? 1f : passed / time, e = Ease(ease, t);
		Vector3 v = from + (to - from) * e;
		if (kind == 0) transform.position = v;
		else if (kind == 1) transform.localPosition = v;
		else if (kind == 2) transform.localScale = v;
		else transform.localRotation = startRotation * Quaternion.AngleAxis(angle * e, to);
		if (t < 1f) return;
		if (repeat < 0 || --repeat > 0) passed = 0f;
		else Destroy(this);
	}

	static float Ease(LeanTweenType type, float t)
	{
		const float s = 1.70158f, s2 = s * 1.525f;
		switch (type)
		{
			case LeanTweenType.easeOutBack: t -= 1f; return t * t * ((s + 1f) * t + s) + 1f;
			case LeanTweenType.easeInOutBack:
				t *= 2f;
				if (t < 1f) return 0.5f * t * t * ((s2 + 1f) * t - s2);
				t -= 2f; return 0.5f * (t * t * ((s2 + 1f) * t + s2) + 2f);
			case LeanTweenType.easeInBounce: return 1f - Bounce(1f - t);
			default: return t;
		}
	}

	static float Bounce(float t)
	{
		if (t < 1f / 2.75f) return 7.5625f * t * t;
		if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
		t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
	}
}
