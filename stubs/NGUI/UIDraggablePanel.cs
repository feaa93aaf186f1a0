// Stand-in for NGUI's draggable panel: no dragging here, so its position stays where it is put.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
	/// <summary>How far the panel moves in the next frame: nothing without a touch.</summary>
	public Vector3 GetNextMoveAmount() { return Vector3.zero; }
	public void IgnoreBoundsX() { }
	public void IgnoreBoundsY() { }
	public void ResetPosition() { }
}
