// Stand-in for NGUI's panel: keeps its clip range (x, y, width, height); nothing is clipped or drawn.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange;
}
