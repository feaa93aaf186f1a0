// Stand-in for NGUI's text input: no keyboard, so it keeps the text the game (or a test) sets.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public string text = string.Empty;
}
