using System;
using UnityEngine;

/// <summary>
/// The detail of a card a gacha gave: the card, and the new mark for a card the user had not got;
/// closing it tells the result page.
/// </summary>
public class GachaResultModal : common_Controller
{
	public BromideMakeCardOne card;
	public UILabel labelName;
	public GameObject objectNew;

	Action onClose;

	void Update()
	{
		checkEnd();
	}

	public void SetActive(CardInfo in_card, bool in_newFlg, Action in_onClose)
	{
		onClose = in_onClose;
		card.tapDispModal = false;
		card.setActive(in_card, 0, gameObject);
		labelName.text = in_card.name;
		objectNew.SetActive(in_newFlg);
		onModal_Appear();
	}

	void OnPushClose()
	{
		onModal_Hide();
		if (onClose != null) onClose();
	}
}
