/*
 * A tutorial window of the room: a title and a message; closing it goes on with the tutorial.
 */
using System;
using UnityEngine;

public class RoomTutorialModal : ModalController
{
	[SerializeField]
	private UILabel txtTitle;
	[SerializeField]
	private UILabel txtMessage;

	private Action callbackClose;

	public void SetActive(RoomContext in_context, string in_title, string in_message, Action in_callbackClose)
	{
		base.SetActive();
		txtTitle.text = in_title;
		txtMessage.text = in_message;
		callbackClose = in_callbackClose;
	}

	public override void HideModal()
	{
		base.HideModal();
		if (callbackClose != null)
		{
			callbackClose();
		}
	}
}
