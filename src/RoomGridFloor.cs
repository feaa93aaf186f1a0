/*
 * A floor cell: a diamond around its middle, as wide as the cell picture and as high as the
 * diamond; GetLeft, GetRight and GetBottom give its corners on the screen.
 */
using UnityEngine;

public class RoomGridFloor : RoomGridBase
{
	readonly float halfWidth;
	readonly float halfHeight;

	public RoomGridFloor(int in_z, int in_x, Vector2 in_center, float in_halfWidth, float in_halfHeight)
	{
		cell.z = in_z;
		cell.x = in_x;
		center = in_center;
		halfWidth = in_halfWidth;
		halfHeight = in_halfHeight;
	}

	public Vector2 GetLeft() { return center - new Vector2(halfWidth, 0f); }
	public Vector2 GetRight() { return center + new Vector2(halfWidth, 0f); }
	public Vector2 GetBottom() { return center - new Vector2(0f, halfHeight); }
}
