/*
 * The stone shop as a modal window: tells the caller whether the stones were bought, then that
 * it closed.
 */
using System;

public class StoneModal : BuyMelodycyan
{
	private Action callBackSuccessBuyStone;
	private Action callBackFailedBuyStone;
	private Action callbackCloseModal;

	public void SetActive(Action in_success, Action in_failed, Action in_close)
	{
		callBackSuccessBuyStone = in_success;
		callBackFailedBuyStone = in_failed;
		callbackCloseModal = in_close;
		SetActive();
	}

	protected override void PurchaseEndSuccesed()
	{
		base.PurchaseEndSuccesed();
		onModal_Hide();
		Action callback = succeced_flg ? callBackSuccessBuyStone : callBackFailedBuyStone;
		if (callback != null)
			callback();
		if (callbackCloseModal != null)
			callbackCloseModal();
	}

	void OnPushBackButton()
	{
		onModal_Hide();
		if (callbackCloseModal != null)
			callbackCloseModal();
	}

	protected override void OnAppear()
	{
		androidCallback = OnPushBackButton;
	}

	/// <summary>
	/// Opened where stones run short: in_close runs when it closes.
	/// </summary>
	public void SetActive(Action in_close)
	{
		SetActive(null, null, in_close);
	}
}
