using UnityEngine;

/// <summary>
/// A list screen of players on the friend panel: its records (FriendListRecord) are made under
/// friendListParent, laid out by its grid; a pushed record calls OnFriendButton, the header's back
/// button onPushBackButton.
/// </summary>
public abstract class FriendListBase : common_Controller
{
	public GameObject friendListParent;

	protected FriendController rootController;
	protected UIGrid grid;

	void Update()
	{
		checkEnd();
	}

	/// <summary>
	/// Points the header's back button at this list and finds the friend panel and the grid.
	/// </summary>
	protected void init()
	{
		callBackButton();
		rootController = ObjectManager.Instance.FriendRoot.GetComponent<FriendController>();
		grid = friendListParent.GetComponent<UIGrid>();
	}

	public abstract void OnFriendButton(FriendInfo in_info);

	protected abstract void onPushBackButton();
}
