/*
 * Holds the reward for opening one bingo piece, read from a row of the sheet's
 * "piece_reward_list", where BingoSheetRewardInfo keys it by piece_id.
 */
using System.Collections.Generic;

/// <summary>
/// The reward of opening a bingo piece; a card reward with its card.
/// </summary>
public class BingoPieceRewardInfo
{
	public int piece_id;
	public int gift_item_type;
	public int gift_item_id;
	public int gift_item_count;
	public string gift_item_name = string.Empty;
	public CardInfo bromide = new CardInfo();

	/// <summary>
	/// Leaves every id and count at 0, the name empty and bromide an empty card.
	/// </summary>
	public BingoPieceRewardInfo()
	{
	}

	public BingoPieceRewardInfo(Dictionary<string, object> in_data)
	{
		piece_id = Utility.changeIntItem(in_data, "piece_id");
		gift_item_type = Utility.changeIntItem(in_data, "item_type");
		gift_item_id = Utility.changeIntItem(in_data, "item_id");
		gift_item_count = Utility.changeIntItem(in_data, "item_count");
		gift_item_name = Utility.changeStringItem(in_data, "item_name");
		Dictionary<string, object> card;
		// A card is read only when "card_info" is present as a dictionary; otherwise bromide stays
		// the empty CardInfo.
		if (Utility.CheckAndGetDictinaryData(in_data, "card_info", out card)) bromide = new CardInfo(card);
	}
}
