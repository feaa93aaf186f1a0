using System.Collections.Generic;

/// <summary>
/// What an event gacha gives: its kind (drop_type 10 a card, 1 an item, else a resource), its id
/// and count; a card with the card and whether it is new to the user.
/// </summary>
public class EventGachaDropItemInfo
{
	public const int DROP_TYPE_CARD = 10;

	public int drop_type;
	public int drop_mst_id;
	public int drop_num;
	public GetCardInfo myGetCardInfo;

	public EventGachaDropItemInfo(Dictionary<string, object> in_data)
	{
		drop_type = Utility.changeIntItem(in_data, "drop_type");
		drop_mst_id = Utility.changeIntItem(in_data, "drop_mst_id");
		drop_num = Utility.changeIntItem(in_data, "drop_num");
		Dictionary<string, object> card;
		if (drop_type == DROP_TYPE_CARD && Utility.CheckAndGetDictinaryData(in_data, "card_info", out card))
		{
			myGetCardInfo = new GetCardInfo();
			myGetCardInfo.myCard = new CardInfo(card);
			myGetCardInfo.newFlg = Utility.changeIntItem(in_data, "new_flg") == 1;
		}
	}
}
