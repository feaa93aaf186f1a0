using UnityEngine;

/// <summary>
/// A card of a card list: the card, marks for a deck using it and for the card the list was opened
/// for, dim while a filter leaves it out; a tap picks or unpicks it and tells the list (onPushSelectCard).
/// </summary>
public class BromideMakeListItem : MonoBehaviour
{
	public BromideMakeCardOne card;
	public GameObject deckMark;
	public GameObject selectedMark;

	CardListInfo myCard;
	GameObject called_obj;

	public void setActive(CardListInfo in_card, int in_index, GameObject in_called)
	{
		myCard = in_card;
		called_obj = in_called;
		name = "card" + in_index.ToString().PadLeft(4, '0');
		card.tapDispModal = false;
		card.setActive(in_card.mycard, in_index, gameObject);
		deckMark.SetActive(in_card.deckUsed);
		selectedMark.SetActive(in_card.selectedCard);
		foreach (UIWidget widget in GetComponentsInChildren<UIWidget>(true)) widget.alpha = in_card.mycard.isFilter ? 0.5f : 1f;
	}

	void OnPushCard()
	{
		myCard.selected = !myCard.selected;
		called_obj.GetComponent<BromideControllerList>().onPushSelectCard(myCard.myIndex, myCard.selected);
	}
}
