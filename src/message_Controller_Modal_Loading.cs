/*
 * The connecting window: a text (empty for the default one) shown while requests run.
 */
using UnityEngine;

public class message_Controller_Modal_Loading : MonoBehaviour
{
	public UILabel textLabel;

	public void setText(string in_text)
	{
		if (textLabel != null) textLabel.text = in_text;
	}

	/// <summary>
	/// Hides the window; with in_destroy it is removed.
	/// </summary>
	public void CloseMessage(bool in_destroy)
	{
		if (in_destroy) Destroy(gameObject);
		else gameObject.SetActive(false);
	}
}
