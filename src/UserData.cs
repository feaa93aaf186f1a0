/*
 * The signed-in user's state kept for the whole session: ids, items and currencies, stamina
 * ("hearts"), friends and mail counts, and the server's clock.
 */
using System;
using System.Collections.Generic;

public static class UserData
{
	public static long id;
	public static string uuid = string.Empty;

	/// <summary>
	/// Server time minus device time; add it to DateTime.Now for the server's clock.
	/// </summary>
	public static TimeSpan server_date_diff = TimeSpan.Zero;

	public static int stamina;
	public static int stamina_max;
	public static int soundoll;
	public static int medal;

	/// <summary>
	/// The user's items, as item/getItem last sent them.
	/// </summary>
	public static ItemInfo[] itemList = new ItemInfo[0];

	public static int FriendCnt;
	public static int mailBatchCnt;

	/// <summary>
	/// Loading tips already shown, so the next pick skips them until all have been shown.
	/// </summary>
	public static List<int> listLATOverlapCheck = new List<int>();
	public static int cntLoadingAndTips;

	public static bool facebook_getToken;

	/// <summary>
	/// Reads a user/getUser answer: the ids, currencies, stamina, friend and mail counts.
	/// </summary>
	public static void set_User_Info(Dictionary<string, object> in_user)
	{
		id = Utility.changeLongItem(in_user, "user_id", id);
		nickname = Utility.changeStringItem(in_user, "nickname", nickname);
		user_level = Utility.changeIntItem(in_user, "user_level", user_level);
		soundoll = Utility.changeIntItem(in_user, "soundoll", soundoll);
		medal = Utility.changeIntItem(in_user, "medal", medal);
		FriendCnt = Utility.changeIntItem(in_user, "friend_count", FriendCnt);
		FriendMax = Utility.changeIntItem(in_user, "friend_max", FriendMax);
		mailBatchCnt = Utility.changeIntItem(in_user, "mail_count", mailBatchCnt);
		itemMaxCnt = Utility.changeIntItem(in_user, "item_max", itemMaxCnt);
		stamina_Expand_date = Utility.changeStringItem(in_user, "stamina_expand_date", stamina_Expand_date);
		SetStaminaData(in_user);
	}

	/// <summary>
	/// Reads the stamina of a user object: "stamina" and "stamina_max".
	/// </summary>
	public static void SetStaminaData(Dictionary<string, object> in_user)
	{
		stamina = Utility.changeIntItem(in_user, "stamina", stamina);
		stamina_max = Utility.changeIntItem(in_user, "stamina_max", stamina_max);
	}

	/// <summary>
	/// How many items the item box holds (user/getUser's item_max).
	/// </summary>
	public static int itemMaxCnt = 40;

	/// <summary>
	/// The items held, all counts together.
	/// </summary>
	public static int getItem_Count()
	{
		int count = 0;
		foreach (ItemInfo item in itemList) count += item.item_cnt;
		return count;
	}

	/// <summary>
	/// The tour area chosen last, by its place in the area list.
	/// </summary>
	public static int lastAreaSelectNo;

	/// <summary>
	/// The track played last on the live tour (0 until the live tour sends it).
	/// </summary>
	public static int last_play_truckno;

	/// <summary>
	/// server_date_diff under the name some screens use.
	/// </summary>
	public static TimeSpan seaver_date_diff
	{
		get { return server_date_diff; }
	}

	/// <summary>
	/// How many friends the user may have (user/getUser's friend_max).
	/// </summary>
	public static int FriendMax;

	/// <summary>
	/// Until when the heart limit is expanded (server time, "yyyy-MM-dd HH:mm:ss"), or empty.
	/// </summary>
	public static string stamina_Expand_date = string.Empty;

	/// <summary>
	/// The server's clock now.
	/// </summary>
	public static DateTime server_date
	{
		get { return DateTime.Now + server_date_diff; }
	}

	/// <summary>
	/// The user's name, as chosen in the tutorial (kept on the device as "USERNAME").
	/// </summary>
	public static string nickname = string.Empty;
	public static int user_level;

	/// <summary>
	/// The user has got cards since the card list was read (it is read again when shown).
	/// </summary>
	public static bool checkCardHaving;

	/// <summary>
	/// The currencies by their consume category: soundoll (coins) and medals (stones).
	/// </summary>
	public enum CONSUME
	{
		COIN = 4,
		STONE = 5,
	}

	/// <summary>
	/// The user is still in the tutorial.
	/// </summary>
	public static bool isTutorial
	{
		get { return !gameConfig.endTutorialMode; }
	}

	/// <summary>
	/// When the app went to sleep and when the last play started (server time), and whether the
	/// user has a music store account set (the result tells of the song's store page).
	/// </summary>
	public static DateTime sleap_date;
	public static DateTime oto_play_date;
	public static bool itunes_set_flg;
}
