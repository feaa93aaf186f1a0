using UnityEngine;

/// <summary>
/// Scales its object evenly to a scale over a time.
/// </summary>
public class common_ScaleTo : MonoBehaviour
{
	Vector3 from;
	Vector3 to;
	float time;
	float elapsed;
	bool scaling;

	public void ScaleTo(float in_scale, float in_time)
	{
		from = transform.localScale;
		to = Vector3.one * in_scale;
		time = in_time;
		elapsed = 0f;
		scaling = true;
	}

	void Update()
	{
		if (!scaling) return;
		elapsed += Time.deltaTime;
		float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		transform.localScale = Vector3.Lerp(from, to, t);
		scaling = t < 1f;
	}
}
