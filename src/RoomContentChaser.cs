/*
 * Follows the room content being placed or moved, with its menu (cancel, place …) beside it.
 */
public class RoomContentChaser
{
	public RoomContentBase target { get; private set; }
	public RoomContentMenu menu { get; private set; }

	public void SetTarget(RoomContentBase in_target)
	{
		target = in_target;
	}

	public void SetMenu(RoomContentMenu in_menu)
	{
		menu = in_menu;
	}
}
