using System.Collections;
using UnityEngine;

/// <summary>
/// Fades the widgets of an object to an alpha over a time.
/// </summary>
public class common_AlphaTo : MonoBehaviour
{
	public void AlphaTo(float in_alpha, float in_time)
	{
		StopAllCoroutines();
		StartCoroutine(Fade(in_alpha, in_time));
	}

	IEnumerator Fade(float in_alpha, float in_time)
	{
		UIWidget[] widgets = GetComponentsInChildren<UIWidget>();
		float[] from = new float[widgets.Length];
		for (int i = 0; i < widgets.Length; i++) from[i] = widgets[i].alpha;
		float time = 0f;
		while (time < in_time)
		{
			for (int i = 0; i < widgets.Length; i++) widgets[i].alpha = Mathf.Lerp(from[i], in_alpha, time / in_time);
			yield return null;
			time += Time.deltaTime;
		}
		foreach (UIWidget widget in widgets) widget.alpha = in_alpha;
	}
}
