// Stand-in for NGUI's panels: a panel keeps its clip range; a draggable panel, its spring and the
// contents that drag it are moved by touches, which never come here, so they stay still.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange;
	public bool sortByDepth;
}

public class UIDraggablePanel : MonoBehaviour
{
	/// <summary>How far the panel moves in the next frame: nothing without a touch.</summary>
	public Vector3 GetNextMoveAmount() { return Vector3.zero; }
	public void IgnoreBoundsX() { }
	public void IgnoreBoundsY() { }
}

public class SpringPanel : MonoBehaviour { }

public class UIDragPanelContents : MonoBehaviour { }
