// Stand-in for NGUI's tweens: Begin starts the tween on an object, which then moves its value from
// `from` to `to` over the duration, frame by frame.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	float time;

	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tween = go.GetComponent<T>();
		if (tween == null) tween = go.AddComponent<T>();
		tween.duration = duration;
		tween.time = 0f;
		tween.enabled = true;
		return tween;
	}

	void Update()
	{
		time += Time.deltaTime;
		float factor = duration > 0f ? Mathf.Clamp01(time / duration) : 1f;
		OnUpdate(factor);
		if (factor >= 1f) enabled = false;
	}

	protected abstract void OnUpdate(float factor);
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor)
	{
		transform.localScale = Vector3.Lerp(from, to, factor);
	}
}
