// Stand-in for NGUI's event camera: keeps its settings, sends no touch events.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public bool allowMultiTouch = true;
}
