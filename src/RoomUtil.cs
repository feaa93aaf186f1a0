/*
 * Helpers of the room screens: the icon, name, colour and unit of a price or reward by its item
 * category, sale and limit dates, capped numbers and the purchase conditions of a shop answer.
 */
using System.Collections.Generic;
using UnityEngine;

public static class RoomUtil
{
	// item categories of rewards and prices
	const int CATEGORY_COIN = (int)UserData.CONSUME.COIN;
	const int CATEGORY_STONE = (int)UserData.CONSUME.STONE;
	const int CATEGORY_FRIEND_POINT = 13;

	/// <summary>
	/// The small icon of a price's currency.
	/// </summary>
	public static string GetSpriteName(int in_categoryId, int in_itemId)
	{
		switch (in_categoryId)
		{
			case CATEGORY_COIN: return "icon_soundoll";
			case CATEGORY_STONE: return "icon_medal";
			default: return "icon_item_" + in_itemId;
		}
	}

	/// <summary>
	/// The large icon of a reward.
	/// </summary>
	public static string GetLargeIconSpriteName(int in_categoryId, int in_itemId)
	{
		return GetSpriteName(in_categoryId, in_itemId) + "_l";
	}

	/// <summary>
	/// A reward's name from the item master ("" when the master has none).
	/// </summary>
	public static string GetItemName(int in_categoryId, int in_itemId)
	{
		Dictionary<int, MstItemData> items;
		MstItemData item;
		if (Cache.mst.item != null && Cache.mst.item.TryGetValue(in_categoryId, out items) && items.TryGetValue(in_itemId, out item))
		{
			return item.item_name;
		}
		return string.Empty;
	}

	public static Color GetItemTtextColor(int in_categoryId, int in_itemId)
	{
		return in_categoryId == CATEGORY_STONE ? Color.yellow : Color.white;
	}

	/// <summary>
	/// The colour of the plate a reward is shown on.
	/// </summary>
	public static Color GetItemColor(int in_categoryId, int in_itemId)
	{
		switch (in_categoryId)
		{
			case CATEGORY_COIN: return new Color(0.9f, 0.6f, 0.1f);
			case CATEGORY_STONE: return new Color(0.3f, 0.5f, 1f);
			case CATEGORY_FRIEND_POINT: return new Color(1f, 0.5f, 0.7f);
			default: return Color.white;
		}
	}

	/// <summary>
	/// What follows a reward's amount: "pt" for friend points, "個" for items.
	/// </summary>
	public static string GetItemUnit(int in_categoryId, int in_itemId)
	{
		switch (in_categoryId)
		{
			case CATEGORY_FRIEND_POINT: return "pt";
			case CATEGORY_COIN:
			case CATEGORY_STONE: return string.Empty;
			default: return "個";
		}
	}

	/// <summary>
	/// The date is still to come (a sale or an offer that has not ended).
	/// </summary>
	public static bool IsLimitCheck(string in_endDate)
	{
		return !string.IsNullOrEmpty(in_endDate) && !RoomUtility.IsTimeOver(in_endDate);
	}

	/// <summary>
	/// A number as shown, no higher than in_max.
	/// </summary>
	public static string GetMaxLimit(int in_value, int in_max)
	{
		return Mathf.Min(in_value, in_max).ToString();
	}

	/// <summary>
	/// The purchase conditions of a shop answer's item ("cap_list": their texts).
	/// </summary>
	public static List<string> GetCapList(AppData in_appData)
	{
		List<string> caps = new List<string>();
		if (in_appData.ContainsKey("cap_list"))
		{
			foreach (AppData cap in in_appData["cap_list"]) caps.Add((string)cap);
		}
		return caps;
	}
}
