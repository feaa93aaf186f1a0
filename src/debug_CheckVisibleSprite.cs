using UnityEngine;

/// <summary>
/// While active_flg is set, shows a list item's widgets only when it lies inside its panel's clip
/// range (the first and last items of a list keep it off so that the list keeps its size).
/// </summary>
public class debug_CheckVisibleSprite : MonoBehaviour
{
	public bool active_flg = true;

	void Update()
	{
		if (!active_flg) return;
		UIPanel panel = GetComponentInParent<UIPanel>();
		if (panel == null || panel.clipRange.z <= 0f || panel.clipRange.w <= 0f) return;
		Vector3 pos = panel.transform.InverseTransformPoint(transform.position);
		bool visible = Mathf.Abs(pos.x - panel.clipRange.x) <= panel.clipRange.z / 2f && Mathf.Abs(pos.y - panel.clipRange.y) <= panel.clipRange.w / 2f;
		foreach (UIWidget widget in GetComponentsInChildren<UIWidget>(true)) widget.enabled = visible;
	}
}
