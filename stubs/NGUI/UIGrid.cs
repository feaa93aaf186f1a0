// Stand-in for NGUI's grid and table: Reposition lays the active children out in order, a grid in
// cells of cellWidth x cellHeight (maxPerLine per row, 0 for one row), a table one under another.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public int maxPerLine;

	public void Reposition()
	{
		int i = 0;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeSelf) continue;
			int x = maxPerLine > 0 ? i % maxPerLine : i;
			int y = maxPerLine > 0 ? i / maxPerLine : 0;
			child.localPosition = new Vector3(cellWidth * x, -cellHeight * y, child.localPosition.z);
			i++;
		}
	}

	public bool sorted;

	/// <summary>Set to lay the children out again in the next frame.</summary>
	public bool repositionNow;

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	public enum Arrangement { Horizontal, Vertical }
	public Arrangement arrangement = Arrangement.Horizontal;
}

public class UITable : MonoBehaviour
{
	public float rowHeight = 100f;
	public Vector2 padding = Vector2.zero;

	public void Reposition()
	{
		float y = 0f;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeSelf) continue;
			child.localPosition = new Vector3(padding.x, y, child.localPosition.z);
			UIWidget widget = child.GetComponent<UIWidget>();
			y -= (widget != null ? widget.height : rowHeight) + padding.y * 2f;
		}
	}
}
