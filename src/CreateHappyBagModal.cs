/*
 * Shows the special product shop as a modal. SetActive stores a close callback before running the
 * shop's own SetActive. When a purchase ends it hides the modal, runs the success or failure
 * callback depending on succeced_flg, then the close callback. The Android back key also closes it
 * and presses OK on any pending restore notice.
 */
using UnityEngine;

public class CreateHappyBagModal : BuySpecialProduct
{
	private System.Action callBackSuccessBuyStone;
	private System.Action callBackFailedBuyStone;
	private System.Action callbackCloseModal;
	public GameObject gPopWindow;


	public void SetActive(System.Action callbackCloseModal)
	{
		this.callbackCloseModal = callbackCloseModal;
		SetActive();
	}

	void Update()
	{
		//	停止中
		checkEnd();
	}

	protected override void PurchaseEndSuccesed()
	{
		base.PurchaseEndSuccesed();
		onModal_Hide();
		if (succeced_flg)
		{
			if (callBackSuccessBuyStone != null)
				callBackSuccessBuyStone();
		}
		else
		{
			if (callBackFailedBuyStone != null)
				callBackFailedBuyStone();
		}

		if (callbackCloseModal != null)
			callbackCloseModal();
	}

	void OnPushBackButton()
	{
		onModal_Hide();
		if (callbackCloseModal != null)
			callbackCloseModal();

		if(null != gPopWindow)
		{
			// Presses OK on the notice saved by GetCheckedData so it does not stay open; it relies
			// on the itemRoot/ModalC path existing.
			gPopWindow.transform.Find("itemRoot").Find("ModalC").gameObject.GetComponent<MessageItem>().onPushOKButton();
		}
	}

	protected override void OnAppear()
	{
		//アンドロイドバックキー
		androidCallback = OnPushBackButton;
	}
}
