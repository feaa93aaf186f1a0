/*
 * The points of a furniture picture that it is placed by, as fractions of its size.
 */
using UnityEngine;

public class RoomPivot
{
	public Vector2 bottom = new Vector2(0.5f, 0f);
}
