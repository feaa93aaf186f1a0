using UnityEngine;

/// <summary>
/// The content of a message window (its "ModalC"): its OK button answers the window.
/// </summary>
public class MessageItem : MonoBehaviour
{
	public void onPushOKButton()
	{
		GetComponentInParent<message_Controller>().onPushOK();
	}
}
