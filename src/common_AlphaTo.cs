using UnityEngine;

/// <summary>
/// Fades the widgets of its object and children to an alpha over a time.
/// </summary>
public class common_AlphaTo : MonoBehaviour
{
	float from;
	float to;
	float time;
	float elapsed;
	bool fading;

	public void AlphaTo(float in_alpha, float in_time)
	{
		UIWidget widget = GetComponentInChildren<UIWidget>();
		from = widget != null ? widget.alpha : 1f;
		to = in_alpha;
		time = in_time;
		elapsed = 0f;
		fading = true;
	}

	void Update()
	{
		if (!fading) return;
		elapsed += Time.deltaTime;
		float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		foreach (UIWidget widget in GetComponentsInChildren<UIWidget>()) widget.alpha = Mathf.Lerp(from, to, t);
		fading = t < 1f;
	}
}
