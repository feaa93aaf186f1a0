using System.Collections.Generic;

/// <summary>
/// A card of the card archive: the card, and whether the user has had it (an archive row's
/// get_flg 1; the card master's rows have none).
/// </summary>
public class ArchiveCardInfo
{
	public int card_id;
	public CardInfo card;
	public bool isGet;

	public void SetCardInfo(int in_index, Dictionary<string, object> in_data)
	{
		card = new CardInfo(in_index, in_data);
		card.SetCardStatus(in_data);
		card_id = card.card_id;
		isGet = Utility.changeIntItem(in_data, "get_flg") == 1;
	}
}
