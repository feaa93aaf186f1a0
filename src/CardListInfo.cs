using UnityEngine;

/// <summary>
/// A card as a card list shows it: its place in the sorted list, whether it is picked, whether it
/// is the card the list was opened for, whether a deck uses it, and its list object.
/// </summary>
public class CardListInfo
{
	public CardInfo mycard;
	public int myIndex;
	public bool selected;
	public bool selectedCard;
	public bool deckUsed;
	public GameObject myObject;
}
