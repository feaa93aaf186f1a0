using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The user's decks side by side, one shown at a time: makeDeckItems makes a BromideMakeDeckOne per
/// deck under deckRoot, DispMainDeck slides to a deck and SetMainDeck makes it the main deck.
/// </summary>
public class BromideControllerDeckSlider : common_Controller
{
	/// <summary>
	/// Width of one deck on the slider.
	/// </summary>
	public const float DECK_WIDTH = 640f;

	public GameObject deckPrefab;
	public Transform deckRoot;

	/// <summary>
	/// The deck shown now, and the main deck when the screen opened.
	/// </summary>
	public int activeIndex;
	public int mainIndexBk;

	protected virtual void makeDeckItems(List<DeckInfo> i_deckList)
	{
		for (int i = 0; i < i_deckList.Count; i++)
		{
			MakeDeckItemOne(i, i_deckList[i]);
		}
	}

	protected virtual BromideMakeDeckOne MakeDeckItemOne(int index, DeckInfo deck)
	{
		GameObject obj = Instantiate(deckPrefab) as GameObject;
		setParent_Object(deckRoot, obj.transform);
		obj.transform.localPosition = new Vector3(index * DECK_WIDTH, 0f, 0f);
		BromideMakeDeckOne deckOne = obj.GetComponent<BromideMakeDeckOne>();
		deckOne.setActive(index, deck);
		return deckOne;
	}

	/// <summary>
	/// A new deck for a free deck slot: in_leader leads it, its other places are empty.
	/// </summary>
	protected DeckInfo MakeEmptyDeck(int in_id, CardInfo in_leader)
	{
		DeckInfo deck = new DeckInfo();
		deck.id = in_id;
		for (int i = 0; i < 5; i++)
		{
			deck.cardList.Add(i == DeckInfo.LEADER_CARD_KEY_INDEX && in_leader != null ? in_leader : new CardInfo());
		}
		return deck;
	}

	protected void DispMainDeck(int index)
	{
		activeIndex = index;
		deckRoot.localPosition = new Vector3(-index * DECK_WIDTH, deckRoot.localPosition.y, deckRoot.localPosition.z);
	}

	protected virtual void SetMainDeck(int deckIndex)
	{
		DeckData.idx_mainDeck = deckIndex;
	}
}
