/*
 * A button of the menu beside furniture being placed or moved: its id, its place in the menu
 * (order) and what it does. A disabled button does nothing. The menu is not drawn, so the
 * picture's name it is made with is not kept.
 */
using System;

public class RoomContentMenuItem
{
	public int id { get; private set; }
	public int order { get; private set; }
	public Action callback { get; private set; }
	public bool enable = true;

	public RoomContentMenuItem(int in_id, int in_order, string in_spriteName, Action in_callback)
	{
		id = in_id;
		order = in_order;
		callback = in_callback;
	}
}
