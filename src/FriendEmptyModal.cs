using System;

/// <summary>
/// Told when the user has no friend to rank with: OK goes to the friend screen, close only closes.
/// </summary>
public class FriendEmptyModal : common_Controller
{
	Action callbackGoFriend;

	public void SetActive(Action in_goFriend)
	{
		callbackGoFriend = in_goFriend;
		onModal_Appear();
	}

	void OnPushOK()
	{
		onModal_Hide();
		callbackGoFriend();
	}

	void OnPushClose()
	{
		onModal_Hide();
	}
}
