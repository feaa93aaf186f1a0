/*
 * What a room result window does on its buttons; each window's option adds its own.
 */
public class RoomModalDisplayOptionBase
{
	public System.Action callbackCancel = null;
}
