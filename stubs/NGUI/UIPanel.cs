// Stand-in for NGUI's panels: the clip rectangle (x, y, width, height) is kept; nothing is clipped or drawn.
// A draggable panel is dragged by touches, which never come here.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange;
}

public class UIDraggablePanel : MonoBehaviour
{
}
