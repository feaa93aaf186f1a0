// Stand-in for NGUI's slider: it keeps the value set.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public float sliderValue;
}
