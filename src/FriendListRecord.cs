using UnityEngine;

/// <summary>
/// One player of a friend list screen, by name; pushed, it tells the list.
/// </summary>
public class FriendListRecord : MonoBehaviour
{
	public const string PREFAB_NAME = "FriendListRecord";

	public UILabel labelName;

	private FriendInfo friendInfo;
	private FriendListBase friendList;

	public void setActive(FriendInfo in_info, int in_index, FriendListBase in_list, FriendController in_rootController)
	{
		friendInfo = in_info;
		friendList = in_list;
		name += Utility.SetGridSortNo(in_index, 3, gameObject);
		labelName.text = in_info.friend_name;
	}

	private void OnFriendButton()
	{
		friendList.OnFriendButton(friendInfo);
	}
}
