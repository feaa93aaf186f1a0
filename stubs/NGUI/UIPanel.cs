// Stand-in for NGUI's panels: a panel keeps its clip range (x, y, width, height); nothing is clipped
// or drawn. A spring panel and the contents that drag a panel are moved by touches, which never
// come here, so they stay still.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange;
	public bool sortByDepth;
}

public class SpringPanel : MonoBehaviour { }

public class UIDragPanelContents : MonoBehaviour { }
