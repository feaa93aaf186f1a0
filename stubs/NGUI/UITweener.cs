// Stand-in for NGUI's tweens: a tween moves its value from "from" to "to" over duration seconds
// while it is enabled (EaseInOut and EaseIn eased, Linear straight; its delay and animation curve
// are kept, not applied), then stops and sends callWhenFinished to eventReceiver.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseInOut, EaseIn }
	public enum Style { Once }

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float duration = 1f;
	public float delay;
	public AnimationCurve animationCurve;
	public GameObject eventReceiver;
	public string callWhenFinished;

	float factor;

	/// <summary>Starts the tween of type T on go from the beginning (adding it when go has none).</summary>
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tween = go.GetComponent<T>();
		if (tween == null) tween = go.AddComponent<T>();
		tween.duration = duration;
		tween.Reset();
		tween.enabled = true;
		return tween;
	}

	public void Reset()
	{
		factor = 0f;
		Sample(0f);
	}

	void Update()
	{
		factor = duration > 0f ? factor + Time.deltaTime / duration : 1f;
		if (factor < 1f)
		{
			Sample(factor);
			return;
		}
		Sample(1f);
		enabled = false;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished, SendMessageOptions.DontRequireReceiver);
	}

	void Sample(float t)
	{
		if (method == Method.EaseInOut) t = t * t * (3f - 2f * t);
		if (method == Method.EaseIn) t = t * t;
		OnUpdate(t);
	}

	protected abstract void OnUpdate(float t);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void OnUpdate(float t) { transform.localPosition = Vector3.Lerp(from, to, t); }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void OnUpdate(float t) { transform.localScale = Vector3.Lerp(from, to, t); }
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	protected override void OnUpdate(float t)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) widget.alpha = Mathf.Lerp(from, to, t);
	}
}

public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white;
	protected override void OnUpdate(float t)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) widget.color = Color.Lerp(from, to, t);
	}
}
