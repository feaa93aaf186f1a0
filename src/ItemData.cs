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

	/// <summary>
	/// Reads an item (a reward's "gift"): item_type, item_id, item_count, item_name, and a card's
	/// "card_info".
	/// </summary>
	public void SetInfo(System.Collections.Generic.Dictionary<string, object> in_data)
	{
		item_type = Utility.changeIntItem(in_data, "item_type");
		item_id = Utility.changeIntItem(in_data, "item_id");
		item_count = Utility.changeIntItem(in_data, "item_count");
		item_name = Utility.changeStringItem(in_data, "item_name");
		System.Collections.Generic.Dictionary<string, object> card;
		if (Utility.CheckAndGetDictinaryData(in_data, "card_info", out card)) cardInfo = new CardInfo(card);
	}

	/// <summary>
	/// The small icon beside an item type's name: friend points have one.
	/// </summary>
	public static AtlasUtility.NAME_OF_COMMON_ICON_ATLAS_SPRITE GetItemIconSprite(int in_itemType)
	{
		return in_itemType == 13 ? AtlasUtility.NAME_OF_COMMON_ICON_ATLAS_SPRITE.Friend01 : AtlasUtility.NAME_OF_COMMON_ICON_ATLAS_SPRITE.NONE;
	}

	/// <summary>
	/// A label's text with the unit of an item type's count after it.
	/// </summary>
	public static string GetItemUnitText(int in_itemType, UILabel in_label)
	{
		return in_label.text + Messages.GetItemUnit(in_itemType, 0, true);
	}
}
