using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A reward: its item type, id, count and name, and its card when it is one (item type MUSIC_SHEET).
/// </summary>
public class RewardInfo
{
	public int giftItemType;
	public int giftItemID;
	public int giftItemCount;
	public string giftName = string.Empty;
	public GetCardInfo giftCard;

	public RewardInfo()
	{
	}

	/// <summary>A reward the server sent: item_type, item_id, item_count and item_name, and a card's "card_info".</summary>
	public RewardInfo(AppData in_data)
	{
		giftItemType = (int)in_data["item_type"];
		giftItemID = (int)in_data["item_id"];
		giftItemCount = (int)in_data["item_count"];
		if (in_data.ContainsKey("item_name")) giftName = (string)in_data["item_name"];
		if (in_data.ContainsKey("card_info")) {
			giftCard = new GetCardInfo();
			giftCard.myCard = new CardInfo(((Dictionary<object, object>)UtilAppData.ReadAppData(in_data["card_info"])).ToDictionary(pair => (string)pair.Key, pair => pair.Value));
		}
	}

	/// <summary>
	/// The kinds of reward list, named as the server's keys.
	/// </summary>
	public enum GIFT_TYPE
	{
		quest_gift,
	}
}
