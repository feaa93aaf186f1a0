// Stand-in for NGUI's slider and check box: they keep their value; nothing is drawn or touched.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public float sliderValue = 1f;
}

public class UICheckbox : MonoBehaviour
{
	public bool isChecked;
}
