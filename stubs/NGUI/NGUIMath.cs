// Stand-in for NGUI's math helpers: the bounds of the widgets under a transform, in its space.
using UnityEngine;

public static class NGUIMath
{
	public static Bounds CalculateRelativeWidgetBounds(Transform root)
	{
		UIWidget[] widgets = root.GetComponentsInChildren<UIWidget>();
		if (widgets.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
		float left = float.MaxValue, right = float.MinValue, bottom = float.MaxValue, top = float.MinValue;
		foreach (UIWidget w in widgets)
		{
			// Each widget is taken as centred on its position with its own unscaled width and
			// height, ignoring pivot, scale and rotation.
			Vector3 p = root.InverseTransformPoint(w.transform.position);
			left = Mathf.Min(left, p.x - w.width / 2f);
			right = Mathf.Max(right, p.x + w.width / 2f);
			bottom = Mathf.Min(bottom, p.y - w.height / 2f);
			top = Mathf.Max(top, p.y + w.height / 2f);
		}
		return new Bounds(new Vector3((left + right) / 2f, (bottom + top) / 2f, 0f), new Vector3(right - left, top - bottom, 0f));
	}
}
