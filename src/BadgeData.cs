/*
 * Keeps the menu notification flags as static booleans and refreshes them from one server
 * dictionary. SetBadgeData sets each flag true only when its integer equals 1, then asks the
 * current scene controller, when there is one, to redraw the menu markers.
 */
using System.Collections.Generic;

public static class BadgeData
{
	public static bool footer_menu = false;
	public static bool episode;
	public static bool friend_new;
	public static bool friend_apply;
	public static bool bingo;
	public static bool present;
	public static bool dailymission;
	public static bool mail;
	public static bool achievement;

	/// <summary>
	/// Sets the badge data.
	/// </summary>
	/// <param name="in_badge">In_badge.</param>
	public static void SetBadgeData(Dictionary<string, object> in_badge)
	{
		// Read with the dictionary indexer, so a missing key here or in the next five reads throws
		// KeyNotFoundException. Only daily_mission and accomplishment have a fallback of 0.
		int footer_int = Utility.changeIntItem(in_badge["footer_menu"]);
		footer_menu = footer_int == 1;

		int episode_int = Utility.changeIntItem(in_badge["episode"]);
		episode = episode_int == 1;

		int friend_new_int = Utility.changeIntItem(in_badge["friend_new"]);
		friend_new = friend_new_int == 1;

		int friend_apply_int = Utility.changeIntItem(in_badge["friend_apply"]);
			friend_apply = friend_apply_int == 1;

		int present_int = Utility.changeIntItem(in_badge["present"]);
		present = present_int == 1;

		int mail_int = Utility.changeIntItem(in_badge["mail"]);
		mail = mail_int == 1;

		int daily_mission_int = Utility.changeIntItem(in_badge, "daily_mission", 0);
		dailymission = daily_mission_int == 1;

		int achievement_int = Utility.changeIntItem(in_badge, "accomplishment", 0);
		achievement = achievement_int == 1;

		// 上記の値を常に更新
		if(ObjectManager.Instance.sceneCon != null)
		{
			ObjectManager.Instance.sceneCon.SetMenuBadge();
		}
	}
}
