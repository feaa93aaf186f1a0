// Stands in for NGUI's button: it keeps whether it takes taps and its colour.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
	public Color defaultColor = Color.white;
}
