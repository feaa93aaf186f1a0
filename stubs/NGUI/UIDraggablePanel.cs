// Stand-in for NGUI's draggable panel: no dragging here, so its position stays where it is put.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
	public void ResetPosition() { }
}
