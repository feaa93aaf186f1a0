// Stand-in for NGUI's slider and check box: the slider keeps its value; nothing is drawn or touched.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public float sliderValue = 1f;
}

public class UICheckbox : MonoBehaviour
{
}
