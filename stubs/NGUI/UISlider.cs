// Stand-in for NGUI's slider and check box: they keep the value set.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public float sliderValue;
}

public class UICheckbox : MonoBehaviour { }
