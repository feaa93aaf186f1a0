using UnityEngine;

/// <summary>
/// A page of an object slider: its size (of its widgets) sets the slider's spacing.
/// </summary>
public class ObjectEntity : common_Controller
{
	public Vector2 size;

	public virtual void SetActive()
	{
		CalcSize();
	}

	protected void CalcSize()
	{
		Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(transform);
		size = new Vector2(bounds.size.x, bounds.size.y);
	}
}
