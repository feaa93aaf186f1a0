using System;

/// <summary>
/// A tutorial's explanation window: the given action runs when the user closes it.
/// </summary>
public class tutrial_ModalController : common_Controller
{
	Action endAction;

	public void setActive(Action in_end)
	{
		endAction = in_end;
		onModal_Appear();
	}

	public void onPushClose()
	{
		onModal_Hide();
		if (endAction != null) endAction();
	}
}
