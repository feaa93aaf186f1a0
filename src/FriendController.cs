/// <summary>
/// The root of the friend panel: the friend screens (search, mail box …) are put under it, and going
/// back from one of them shows the friend menu again.
/// </summary>
public class FriendController : RootController
{
	public enum MenuType
	{
		MENU,
		FRIEND_SEARCH,
		MAIL_BOX,
	}

	/// <summary>
	/// The friend screen open now.
	/// </summary>
	public MenuType menuIndex;

	/// <summary>
	/// The friend menu's buttons.
	/// </summary>
	public UnityEngine.GameObject friendMenu;

	/// <summary>
	/// The friend menu's buttons: the friend search or the mail box opens under the panel in place of the menu.
	/// </summary>
	void OnPushFriendSearch()
	{
		OpenMenu(FriendSearch.PREFAB_NAME).GetComponent<FriendSearch>().setActive();
	}

	void OnPushMailBox()
	{
		OpenMenu(MailBox.PREFAB_NAME).GetComponent<MailBox>().setActive();
	}

	UnityEngine.GameObject OpenMenu(string in_name)
	{
		friendMenu.SetActive(false);
		return MakeObject("Prefabs/4_FriendItems/", in_name);
	}

	/// <summary>
	/// A friend screen closed: the friend menu shows again.
	/// </summary>
	public void BackFromMenu()
	{
		menuIndex = MenuType.MENU;
		friendMenu.SetActive(true);
	}
}
