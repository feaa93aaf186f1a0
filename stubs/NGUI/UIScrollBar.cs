// Stand-in for NGUI's scroll bar: it keeps the value set (no touches move it).
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
	public float scrollValue;
}
