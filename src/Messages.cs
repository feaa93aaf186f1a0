using UnityEngine;

// Messages of the game: the debug log, and the texts shown for conditions, soul colours, counts and units
public static class Messages
{
	// logs only in a debug build
	public static void DebugLog(string message)
	{
		if (Debug.isDebugBuild)
		{
			Debug.Log(message);
			debugMsg.AppendLine(message);
		}
	}

	public static void DebugLogError(string message)
	{
		if (Debug.isDebugBuild)
			Debug.LogError(message);
	}

	/// <summary>
	/// A stage's clear or challenge condition as shown (in_point is the score or damage it asks for).
	/// </summary>
	public static string GetChallengeText(int in_type, int in_point)
	{
		switch (in_type)
		{
			case 0: return "ステージクリア";
			case 1: return "スコア" + in_point + "以上";
			case 5: return "フルコンボ";
			case 6: return "マスターコンボ";
			case 7: return "ボス討伐";
			case 8: return "ボス生存";
			case 9: return "パーフェクト";
			case 11: return "アイテム獲得";
			case 14: return "ボスに" + in_point + "ダメージ";
			case 15: return "クエストクリア";
			default: return string.Empty;
		}
	}

	/// <summary>
	/// The soul colour of an attribute (1 red to 5 purple, 10 every colour).
	/// </summary>
	public static string GetSoulAttributeText(int in_attribute)
	{
		switch (in_attribute)
		{
			case 1: return "赤";
			case 2: return "青";
			case 3: return "緑";
			case 4: return "黄";
			case 5: return "紫";
			case 10: return "全";
			default: return string.Empty;
		}
	}

	/// <summary>
	/// A number with its thousands grouped.
	/// </summary>
	public static string GetDisplayNumCount(int in_num)
	{
		return in_num.ToString("#,0");
	}

	/// <summary>
	/// A stage needs more hearts than the user's most.
	/// </summary>
	public static string GetMessageByNeedStaminaRank(int in_needStamina)
	{
		return "このステージにはハートが" + in_needStamina + "必要です。\nランクを上げてハートの最大値を増やしてください。";
	}

	/// <summary>
	/// An item's count as shown for its type.
	/// </summary>
	public static string GetDisplayItemCount(int in_count, int in_itemType, int in_itemId)
	{
		return in_count.ToString(ItemData.GetToStringCustom(in_itemType));
	}

	/// <summary>
	/// The unit after an item's count (in_isCount): cards count in 枚, other items in 個.
	/// </summary>
	public static string GetItemUnit(int in_itemType, int in_itemId, bool in_isCount)
	{
		if (!in_isCount) return string.Empty;
		return in_itemType == (int)MstItemData.ITEM_TYPE.MUSIC_SHEET ? "枚" : "個";
	}

	static readonly System.Text.StringBuilder debugMsg = new System.Text.StringBuilder();

	/// <summary>
	/// The debug messages logged in this session, one a line.
	/// </summary>
	public static string GetDebugMsg()
	{
		return debugMsg.ToString();
	}
}
