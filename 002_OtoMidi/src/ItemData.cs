using UnityEngine;

/// <summary>
/// An item to show or give: its type, id, count and name, and its card when it is one (item type
/// MUSIC_SHEET); the colours and count format of each item type.
/// </summary>
public class ItemData
{
	public int item_type;
	public int item_id;
	public int item_count;
	public string item_name = string.Empty;
	public CardInfo cardInfo;

	/// <summary>
	/// The back (in_text false) or text colour of an item type's icon: cards gold, other items plain.
	/// </summary>
	public static Color GetItemColor(int in_itemType, bool in_text)
	{
		if (in_itemType == (int)MstItemData.ITEM_TYPE.MUSIC_SHEET) return in_text ? Color.black : new Color(1f, 0.85f, 0.3f, 1f);
		return in_text ? Color.black : Color.white;
	}

	/// <summary>
	/// The format of an item type's count: thousands grouped.
	/// </summary>
	public static string GetToStringCustom(int in_itemType)
	{
		return "#,0";
	}
}
