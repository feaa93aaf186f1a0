using System.Collections.Generic;

/// <summary>
/// The card menu's root: keeps the user's cards once a card list got them.
/// </summary>
public class BromideController : RootController
{
	public List<CardInfo> cardList;
}
