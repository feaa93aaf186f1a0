/*
 * The colours of a piece of furniture being moved and of the grid cells under it: it may stand
 * there (on the floor, or on top of other furniture), or it may not.
 */
using UnityEngine;

public class RoomGridColor
{
	public Color permit = new Color(0.4f, 0.8f, 1f, 1f);
	public Color ride = new Color(0.4f, 1f, 0.6f, 1f);
	public Color reject = new Color(1f, 0.3f, 0.3f, 1f);

	public Color GetProper(RoomContentBase in_content, bool in_isStay)
	{
		if (!in_isStay) return reject;
		return in_content.cell.y >= 1 ? ride : permit;
	}
}
