/*
 * The user's decks, as the server last sent them.
 */
using System.Collections.Generic;

public static class DeckData
{
	public static List<DeckInfo> deckList = new List<DeckInfo>();
}
