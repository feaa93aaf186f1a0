/*
 * The touches of a furniture picture (through its collider): a touch starts moving the furniture,
 * a drag moves it to the cell under the finger, the end of the touch ends the drag. They go to the
 * listener: the furniture, or the group it is part of.
 */
using UnityEngine;

public class RoomFurnitureInputModule : MonoBehaviour
{
	private RoomContentBase listener;

	public void Prepare(RoomContext in_context, RoomContentBase in_listener)
	{
		listener = in_listener;
	}

	public void SetListener(RoomContentBase in_listener)
	{
		listener = in_listener;
	}

	void OnMouseDown()
	{
		RoomFurnitureBase furniture = listener as RoomFurnitureBase;
		if (furniture != null) furniture.StartMove();
	}

	void OnMouseDrag()
	{
		Vector3 world = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		listener.Alignment((Vector2)listener.transform.parent.InverseTransformPoint(world), false);
	}

	void OnMouseUp()
	{
		listener.OnTouchEnd();
	}
}
