/*
 * The buy part of the shop's expansion modals: the price in medals, the limit before and after the
 * expansion and the medals held. Buy tells the modal whether the expansion can be bought (enough
 * medals); close closes the modal.
 */
using System;
using UnityEngine;

public class ShopButtonProcess : common_Controller
{
	public UILabel label_price;
	public UILabel label_before;
	public UILabel label_after;
	public UILabel label_medal;
	public GameObject buyButton;

	private int price;
	private Action<bool> callbackSelect;
	private Action callbackClose;

	public void SetActive(int in_price, int in_before, int in_after, Action<bool> in_callbackSelect, Action in_callbackClose)
	{
		price = in_price;
		callbackSelect = in_callbackSelect;
		callbackClose = in_callbackClose;
		label_price.text = in_price.ToString();
		label_before.text = in_before.ToString();
		label_after.text = in_after.ToString();
		label_medal.text = UserData.medal.ToString();
	}

	/// <summary>
	/// The buy button takes touches (off while an expansion is sent).
	/// </summary>
	public void SetButtonActive(bool in_active)
	{
		foreach (Collider c in buyButton.GetComponentsInChildren<Collider>(true)) c.enabled = in_active;
	}

	void OnPushBuyButton()
	{
		bool isBuy = UserData.medal >= price;
		if (!isBuy)
		{
			popErrorWindow("メロディシアンが足りません。");
		}
		callbackSelect(isBuy);
	}

	void OnPushCloseButton()
	{
		callbackClose();
	}
}
