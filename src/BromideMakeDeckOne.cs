/*
 * Builds one deck on the slider by making a card from cardPrefab under cardRoot for each entry of
 * the deck's cardList, in order, and keeping each card's BromideMakeCardOne in getCardList.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One deck on the deck slider: a BromideMakeCardOne for each of its cards.
/// </summary>
public class BromideMakeDeckOne : common_Controller
{
	public GameObject cardPrefab;
	public Transform cardRoot;

	public int myIndex;
	public DeckInfo myDeck;
	public List<BromideMakeCardOne> getCardList = new List<BromideMakeCardOne>();

	public void setActive(int in_index, DeckInfo in_deck)
	{
		myIndex = in_index;
		myDeck = in_deck;
		getCardList.Clear();
		foreach (CardInfo card in in_deck.cardList)
		{
			GameObject obj = Instantiate(cardPrefab) as GameObject;
			setParent_Object(cardRoot, obj.transform);
			BromideMakeCardOne cardOne = obj.GetComponent<BromideMakeCardOne>();
			// This deck's object is told "setImageEnd" once each card's picture is shown.
			cardOne.setActive(card, in_index, gameObject);
			getCardList.Add(cardOne);
		}
	}
}
