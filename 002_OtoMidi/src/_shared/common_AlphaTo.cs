using UnityEngine;

/// <summary>
/// Fades the widgets of its object to an alpha.
/// </summary>
public class common_AlphaTo : MonoBehaviour
{
	float from;
	float to;
	float duration;
	float time = -1f;

	public void AlphaTo(float in_alpha, float in_time)
	{
		UIWidget widget = GetComponentInChildren<UIWidget>();
		from = widget != null ? widget.alpha : 1f;
		to = in_alpha;
		duration = in_time;
		time = 0f;
	}

	void Update()
	{
		if (time < 0f) return;
		time += Time.deltaTime;
		float alpha = duration > 0f ? Mathf.Lerp(from, to, time / duration) : to;
		foreach (UIWidget widget in GetComponentsInChildren<UIWidget>()) widget.alpha = alpha;
		if (time >= duration) time = -1f;
	}
}
