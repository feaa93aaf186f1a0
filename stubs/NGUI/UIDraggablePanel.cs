// Stand-in for NGUI's draggable panel: no dragging here, so its position stays where it is put.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
	/// <summary>How far the panel moves in the next frame: nothing without a touch.</summary>
	public Vector3 GetNextMoveAmount() { return Vector3.zero; }
	public void IgnoreBoundsX() { }
	public void IgnoreBoundsY() { }
	public void ResetPosition() { }

	public delegate void OnDragFinished();
	/// <summary>Called when a drag ends: never, without touches.</summary>
	public OnDragFinished onDragFinished;
	/// <summary>Whether the contents are wider than the panel: the stand-in measures no contents.</summary>
	public bool shouldMoveHorizontally { get { return false; } }
}
