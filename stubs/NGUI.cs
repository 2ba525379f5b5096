// Stand-in for NGUI (the UI package): the widgets that the scripts read and write, and TweenAlpha.
// A click is NGUI's OnClick message, which the host sends.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public float alpha = 1;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UITexture : UIWidget
{
	public float fillAmount = 1;
	public int width = 100;
}

// Fades the widget's alpha on real time, once its delay has passed.
public class TweenAlpha : MonoBehaviour
{
	public float delay, duration = 1, from, to = 1;
	float passed;

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha t = go.GetComponent<TweenAlpha>() ?? go.AddComponent<TweenAlpha>();
		t.duration = duration;
		t.from = go.GetComponent<UIWidget>().alpha;
		t.to = alpha;
		t.passed = 0;
		t.enabled = true;
		return t;
	}

	void Update()
	{
		passed += Time.unscaledDeltaTime;
		if (passed < delay) return;
		float r = duration <= 0 ? 1 : Mathf.Clamp01((passed - delay) / duration);
		GetComponent<UIWidget>().alpha = from + (to - from) * r;
		if (r >= 1) enabled = false;
	}
}
