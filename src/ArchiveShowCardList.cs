using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The card archive (13_ShowDeckList): every card of the card master in a card list, those the
/// user has never had dark.
/// </summary>
public class ArchiveShowCardList : BromideControllerList
{
	Dictionary<int, ArchiveCardInfo> archiveCards;

	public void setActive()
	{
		callPageStatus = (int)BROMIDE_MENU_PAGE_STATUS.SHOWDECK;
		GameObject obj = new GameObject("00_GetArchiveCard");
		obj.transform.parent = transform;
		obj.AddComponent<ArchiveGetCard>().GetArchiveCardData(SetArchiveCards);
	}

	void SetArchiveCards(Dictionary<int, ArchiveCardInfo> in_cards)
	{
		archiveCards = in_cards;
		List<CardInfo> cards = new List<CardInfo>();
		foreach (ArchiveCardInfo info in in_cards.Values) cards.Add(info.card);
		setActive(null, cards, null, null);
	}

	protected override void InitializeObject(CardListInfo card, GameObject i_obj)
	{
		base.InitializeObject(card, i_obj);
		if (archiveCards[card.mycard.card_id].isGet) return;
		foreach (UIWidget widget in i_obj.GetComponentsInChildren<UIWidget>(true)) widget.color = Color.black;
	}
}
