/*
 * Tells that there is not enough of a currency for a purchase; for stones it offers to buy some.
 */
using System;
using UnityEngine;

public class ShortPurchaseErrorModal : ModalController
{
	[SerializeField]
	private UILabel txtMessage;
	[SerializeField]
	private GameObject btnBuy;

	private Action callbackBuy;
	private Action callbackClose;

	public void SetActive(int in_consumeId, Action in_callbackBuy, Action in_callbackClose)
	{
		base.SetActive();
		callbackBuy = in_callbackBuy;
		callbackClose = in_callbackClose;
		bool isStone = in_consumeId == (int)UserData.CONSUME.STONE;
		txtMessage.text = (isStone ? "メロディシアン" : "サウンドル") + "が足りません。";
		btnBuy.SetActive(isStone);
	}

	public void OnBuyButton()
	{
		HideModal();
		if (callbackBuy != null) callbackBuy();
	}

	public void OnCloseButton()
	{
		HideModal();
		if (callbackClose != null) callbackClose();
	}
}
