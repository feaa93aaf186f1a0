/*
 * Modal that shows a block of text: SetActive fills the label and shows the modal, and the close
 * button hides it.
 */
using UnityEngine;

public class Event08_DetailModal : common_Controller
{
	public const string PREFAB_NAME = "Event08_DetailModal";

	/*	ƒIƒuƒWƒFƒNƒg	*/
	public UILabel labelDetailText;

	// Š‚è“–‚Ä¡‚è
	public void SetActive( string in_text )
	{
		// ƒeƒLƒXƒg
		labelDetailText.text = in_text;

		onModal_Appear();
	}

	// •Â‚¶‚éƒ{ƒ^ƒ“‰Ÿ‰º
	void OnCloseButton()
	{
		onModal_Hide();
	}
}
