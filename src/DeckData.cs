/*
 * The user's decks, as the server last sent them.
 */
using System.Collections.Generic;

public static class DeckData
{
	public static List<DeckInfo> deckList = new List<DeckInfo>();

	/// <summary>
	/// Reads a CardDeck/getDeckList answer: "deck_list", one entry per deck (deck_id, card_1 to card_5).
	/// </summary>
	public static void setDeckList(Dictionary<string, object> in_json)
	{
		List<DeckInfo> decks = new List<DeckInfo>();
		List<object> list;
		if (in_json != null && Utility.CheckAndGetListData(in_json, "deck_list", out list))
		{
			foreach (object deck in list)
			{
				DeckInfo info = new DeckInfo();
				info.setDeckData(deck as Dictionary<string, object>);
				decks.Add(info);
			}
		}
		deckList = decks;
	}

	/// <summary>
	/// The main deck's place in deckList.
	/// </summary>
	public static int idx_mainDeck;

	/// <summary>
	/// The main deck (an empty one while no deck is read).
	/// </summary>
	public static DeckInfo MainDeck
	{
		get { return idx_mainDeck < deckList.Count ? deckList[idx_mainDeck] : new DeckInfo(); }
	}
}
