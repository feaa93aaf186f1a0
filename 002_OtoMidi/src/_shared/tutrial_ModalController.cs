using System;

/// <summary>
/// A tutorial modal; closing it calls the end action.
/// </summary>
public class tutrial_ModalController : common_Controller
{
	private Action endAction;

	public void setActive(Action in_end)
	{
		endAction = in_end;
		onModal_Appear();
	}

	public void OnPushClose()
	{
		onModal_Hide();
		if (endAction != null) endAction();
	}
}
