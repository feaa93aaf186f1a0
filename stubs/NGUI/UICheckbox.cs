// Stand-in for NGUI's check box: keeps whether it is checked.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
	public bool isChecked;
}
