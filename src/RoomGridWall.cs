/*
 * A wall cell: column cell.x of the two back walls laid out as one (the first wall as wide as the
 * floor, then the second as deep as the floor), row cell.y from the floor up.
 */
using UnityEngine;

public class RoomGridWall : RoomGridBase
{
	public RoomGridWall(int in_x, int in_y, Vector2 in_center)
	{
		cell.x = in_x;
		cell.y = in_y;
		center = in_center;
	}
}
