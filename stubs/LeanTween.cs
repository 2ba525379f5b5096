// Stand-in for LeanTween (the tweening package): the tweens that the scripts call, interpolated each
// frame with the named eases, on scaled or real time. The start value is read when the tween starts.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { linear, easeInQuad, easeOutQuad, easeOutCubic, easeOutBounce }

/// <summary>
/// This LTDescr offers only setEase and setIgnoreTimeScale, while the real one also has setters
/// such as setDelay and setOnComplete.
/// </summary>
public class LTDescr
{
	internal GameObject go;
	internal float time, passed;
	internal bool ignoreTimeScale;
	internal LeanTweenType ease;
	internal Func<Action<float>> begin;
	internal Action<float> apply;

	public LTDescr setEase(LeanTweenType ease) { this.ease = ease; return this; }
	public LTDescr setIgnoreTimeScale(bool ignore) { ignoreTimeScale = ignore; return this; }
}

public static class LeanTween
{
	internal static readonly List<LTDescr> tweens = new List<LTDescr>();

	// begin reads the start value and gives what applies an eased ratio from 0 to 1.
	static LTDescr Add(GameObject go, float time, Func<Action<float>> begin)
	{
		var d = new LTDescr { go = go, time = time, begin = begin };
		tweens.Add(d);
		return d;
	}

	static LTDescr To(GameObject go, float time, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> to) =>
		Add(go, time, () => { Vector3 from = get(), end = to(from); return r => set(from + (end - from) * r); });

	static LTDescr Move(GameObject go, int axis, float to, float time) => To(go, time,
		() => go.transform.localPosition, v => go.transform.localPosition = v, v => { v[axis] = to; return v; });

	public static LTDescr moveLocalX(GameObject go, float to, float time) => Move(go, 0, to, time);
	public static LTDescr moveLocalY(GameObject go, float to, float time) => Move(go, 1, to, time);
	public static LTDescr moveLocalZ(GameObject go, float to, float time) => Move(go, 2, to, time);

	public static LTDescr rotateLocal(GameObject go, Vector3 to, float time) => To(go, time,
		() => go.transform.localEulerAngles, v => go.transform.localEulerAngles = v, v => to);

	public static LTDescr rotateZ(GameObject go, float to, float time) => To(go, time,
		() => go.transform.localEulerAngles, v => go.transform.localEulerAngles = v, v => new Vector3(v.x, v.y, to));

	public static LTDescr scale(GameObject go, Vector3 to, float time) => To(go, time,
		() => go.transform.localScale, v => go.transform.localScale = v, v => to);

	public static LTDescr color(GameObject go, Color to, float time) => Add(go, time, () =>
	{
		Material m = go.GetComponent<MeshRenderer>().material;
		Color from = m.color;
		return r => m.color = Color.Lerp(from, to, r);
	});

	public static LTDescr alpha(GameObject go, float to, float time) => Add(go, time, () =>
	{
		Material m = go.GetComponent<MeshRenderer>().material;
		Color from = m.color;
		return r => m.color = new Color(m.color.r, m.color.g, m.color.b, from.a + (to - from.a) * r);
	});

	public static LTDescr value(GameObject go, Action<float> set, float from, float to, float time) =>
		Add(go, time, () => r => set(from + (to - from) * r));

	public static LTDescr value(GameObject go, Action<Color> set, Color from, Color to, float time) =>
		Add(go, time, () => r => set(Color.Lerp(from, to, r)));

	public static void cancel(GameObject go) => tweens.RemoveAll(d => d.go == go);

	/// <summary>
	/// Tweens advance only when this update is called. The real LeanTween advances its tweens
	/// itself each frame, from a component it adds to the scene.
	/// </summary>
	internal static void update()
	{
		foreach (var d in tweens.ToArray())
		{
			if (!tweens.Contains(d)) continue;
			if (!d.go) { tweens.Remove(d); continue; }
			d.apply ??= d.begin();
			d.passed += d.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
			float r = d.time <= 0 ? 1 : Math.Min(1, d.passed / d.time);
			d.apply(Ease(d.ease, r));
			if (r >= 1) tweens.Remove(d);
		}
	}

	static float Ease(LeanTweenType ease, float r)
	{
		switch (ease)
		{
			case LeanTweenType.easeInQuad: return r * r;
			case LeanTweenType.easeOutQuad: return r * (2 - r);
			case LeanTweenType.easeOutCubic: return 1 - (1 - r) * (1 - r) * (1 - r);
			case LeanTweenType.easeOutBounce:
				const float n = 7.5625f, d = 2.75f;
				if (r < 1 / d) return n * r * r;
				if (r < 2 / d) return n * (r -= 1.5f / d) * r + 0.75f;
				if (r < 2.5f / d) return n * (r -= 2.25f / d) * r + 0.9375f;
				return n * (r -= 2.625f / d) * r + 0.984375f;
			default: return r;
		}
	}
}
