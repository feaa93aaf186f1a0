using System.Collections.Generic;

/// <summary>
/// A gift: its item type, id, count and name, and its card when it is one (item type MUSIC_SHEET).
/// </summary>
public class GiftInfo
{
	public int giftItemType;
	public int giftItemID;
	public int giftItemCount;
	public string giftName = string.Empty;
	public GetCardInfo giftCard;

	/// <summary>
	/// Why the gift was given: for a play, for clearing, for the stage's challenge or its first clear.
	/// </summary>
	public enum GIFT_TYPE
	{
		NORMAL = 1,
		CLEAR = 2,
		NORMAL_CHALLENGE = 3,
		FIRST_CHALLENGE = 4,
	}

	public GIFT_TYPE giftType;

	/// <summary>
	/// A gift of a play's result ("gift_data" row): gift_type, item_type, item_id, item_count,
	/// item_name, and a card's "card_info".
	/// </summary>
	public GiftInfo(Dictionary<string, object> in_data)
	{
		giftType = (GIFT_TYPE)Utility.changeIntItem(in_data, "gift_type");
		giftItemType = Utility.changeIntItem(in_data, "item_type");
		giftItemID = Utility.changeIntItem(in_data, "item_id");
		giftItemCount = Utility.changeIntItem(in_data, "item_count");
		giftName = Utility.changeStringItem(in_data, "item_name");
		Dictionary<string, object> card;
		if (Utility.CheckAndGetDictinaryData(in_data, "card_info", out card)) {
			giftCard = new GetCardInfo();
			giftCard.myCard = new CardInfo(card);
		}
	}
}
