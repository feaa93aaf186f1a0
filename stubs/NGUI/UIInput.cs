// Stand-in for NGUI's text input: the typed text is the text of its label (no keyboard here).
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public UILabel label;

	public string text
	{
		get { return label.text; }
		set { label.text = value; }
	}
}
