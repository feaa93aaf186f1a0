/*
 * A set of floor furniture that stands and moves as one: its parts hand it their touches, and it
 * is drawn at the lowest drawing-order place of its parts.
 */
public class RoomFurnitureGroup : RoomContentBase
{
	public override RoomDefine.CONTENT_TYPE contentType
	{
		get { return RoomDefine.CONTENT_TYPE.FURNITURE_GROUP; }
	}

	public override RoomDefine.RIDE_TYPE rideType
	{
		get { return RoomDefine.RIDE_TYPE.NONE; }
	}

	public void SetDrawOrderOfGroupMinimum(int in_order)
	{
		drawOrder = System.Math.Min(drawOrder, in_order);
	}
}
