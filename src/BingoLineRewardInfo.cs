using System.Collections.Generic;

/// <summary>
/// The reward of making a bingo line (line 0: the whole sheet); a card reward with its card.
/// </summary>
public class BingoLineRewardInfo
{
	public int line_id;
	public int item_type;
	public int item_id;
	public int item_count;
	public string item_name = string.Empty;
	public CardInfo bromide = new CardInfo();

	public BingoLineRewardInfo(Dictionary<string, object> in_data)
	{
		line_id = Utility.changeIntItem(in_data, "line_id");
		item_type = Utility.changeIntItem(in_data, "item_type");
		item_id = Utility.changeIntItem(in_data, "item_id");
		item_count = Utility.changeIntItem(in_data, "item_count");
		item_name = Utility.changeStringItem(in_data, "item_name");
		Dictionary<string, object> card;
		if (Utility.CheckAndGetDictinaryData(in_data, "card_info", out card)) bromide = new CardInfo(card);
	}
}
