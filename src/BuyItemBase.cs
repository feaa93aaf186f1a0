/*
 * The base of the shop's purchase modals (stones, happy bags). SetActive shows the modal and the
 * subclass gets its products (InitItem); a buy button hands the product to the store (SendStoreKit).
 * The store's answer decides the rest: a receipt (EndStoreKitSuccess) goes to the server, which gives
 * the product, and the store's purchase is consumed; a cancelled or failed purchase is reported to
 * the server (MakeCanceledConnect) and the user is told. The purchase state is kept
 * (SetPurchaseStatus) so that a purchase cut off half way is found on the next visit (CheckRestore)
 * and its receipt sent again (OnPushRestore). Only one purchase runs at a time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class BuyItemBase : common_Controller
{
	public enum BUY_STATE
	{
		NONE			= 0,	// no purchase running
		SEND_PURCHASE	= 1,	// the store was asked for payment
		SEND_RECEIPT	= 2,	// the store's receipt is on its way to the server
	}

	// purchaseCancel status: the user cancelled before paying, or the store failed the payment
	const int CANCEL_STATUS_USER = 1;
	const int CANCEL_STATUS_FAILED = 2;

	/// <summary>
	/// The product list.
	/// </summary>
	public Transform t_gridStone;

	protected GameObject shopItemPrefab;
	protected GameObject Anchorobj;
	protected GameObject buyingModal;
	protected string modalName = "BuyingModal";
	protected BUY_STATE purchaseStatus;

	/// <summary>
	/// purchase_id of the product being bought.
	/// </summary>
	protected int getcntIndex;

	/// <summary>
	/// The last purchase gave its product.
	/// </summary>
	protected bool succeced_flg;

	bool isBuying;

	public static BUY_STATE GetBuyState(int in_state)
	{
		return Enum.IsDefined(typeof(BUY_STATE), in_state) ? (BUY_STATE)in_state : BUY_STATE.NONE;
	}

	/// <summary>
	/// True when a purchase in this state was cut off before the server had its receipt.
	/// </summary>
	public static bool CheckRestore(BUY_STATE in_state)
	{
		return in_state != BUY_STATE.NONE;
	}

	public void SetActive()
	{
		Anchorobj = ObjectManager.Instance.MainAnchor;
		onModal_Appear();
		OnAppear();
		InitItem();
	}

	protected virtual void OnAppear()
	{
	}

	/// <summary>
	/// Gets the products and shows them, then calls Ready.
	/// </summary>
	protected abstract void InitItem();

	/// <summary>
	/// The products are shown.
	/// </summary>
	protected virtual void Ready()
	{
	}

	protected void SetLog(string in_log)
	{
		Messages.DebugLog("purchase: " + in_log);
	}

	protected void onPushBuyButton(int in_purchaseId, string in_productId, int in_purchaseType, int in_money)
	{
		if (!StartBuying(in_purchaseId)) return;
		SetLog("buy " + in_productId + " " + in_money);
		SendStoreKit(in_productId);
	}

	/// <summary>
	/// Sends the receipt of a purchase cut off half way to the server again.
	/// </summary>
	protected void OnPushRestore(int in_purchaseId, string in_productId, int in_purchaseType, int in_money, string in_receipt, string in_subId, string in_signature)
	{
		if (!StartBuying(in_purchaseId)) return;
		SetLog("restore " + in_productId);
		EndStoreKitSuccess(in_receipt, in_subId, in_signature);
	}

	/// <summary>
	/// False while another purchase runs.
	/// </summary>
	bool StartBuying(int in_purchaseId)
	{
		if (isBuying) return false;
		isBuying = true;
		succeced_flg = false;
		getcntIndex = in_purchaseId;
		return true;
	}

	protected virtual void SetPurchaseStatus(BUY_STATE state)
	{
		purchaseStatus = state;
	}

	/// <summary>
	/// Asks the store for payment for the product.
	/// </summary>
	protected abstract void SendStoreKit(string stoneKey);

	/// <summary>
	/// The request that sends a receipt to the server.
	/// </summary>
	protected abstract ConnectContainer MakeSuccesedConnect(string sendString, string subString, string signature, Action<object> successed, Action<object> missed);

	/// <summary>
	/// The request that reports a cancelled or failed purchase to the server.
	/// </summary>
	protected abstract ConnectContainer MakeCanceledConnect(int sendStatus);

	/// <summary>
	/// The store paid: its receipt goes to the server.
	/// </summary>
	protected void EndStoreKitSuccess(string in_receipt, string in_subId, string in_signature)
	{
		SetPurchaseStatus(BUY_STATE.SEND_RECEIPT);
		updData(MakeSuccesedConnect(in_receipt, in_subId, in_signature, SuccessedSendReceipt, MissedSendReceipt));
	}

	void SuccessedSendReceipt(object in_json)
	{
		SetLog("receipt accepted");
		Dictionary<string, object> json = in_json as Dictionary<string, object>;
		UserData.medal = Utility.changeIntItem(json, "medal", UserData.medal);
		ObjectManager.Instance.sceneCon.SetHeaderItems();
		SetPurchaseStatus(BUY_STATE.NONE);
		succeced_flg = true;
		ConsumeItem();
		PopPurchaseSuccessMessage();
	}

	/// <summary>
	/// The server judged the receipt and refused it: it is not sent again.
	/// </summary>
	void MissedSendReceipt(object in_json)
	{
		SetLog("receipt refused");
		ErroredAndPassedReceipt();
	}

	protected virtual void ErroredAndPassedReceipt()
	{
		SetPurchaseStatus(BUY_STATE.NONE);
		popErrorWindow("購入処理を完了できませんでした。\nお問い合わせください。", PurchaseEndSuccesed);
	}

	/// <summary>
	/// No answer to the receipt: the purchase state stays, so the receipt is sent again on the next visit.
	/// </summary>
	protected void FailedSendErrorWhenSucceced(int in_kind, float in_wait)
	{
		SetLog("receipt not sent");
		popErrorWindow("通信に失敗しました。\nもう一度ショップを開くと購入処理を再開します。", PurchaseEndSuccesed);
	}

	/// <summary>
	/// Uses up the store's purchase once the server has its receipt.
	/// </summary>
	protected virtual void ConsumeItem()
	{
	}

	protected virtual void PopPurchaseSuccessMessage()
	{
		popOKWindow("購入が完了しました。", PurchaseEndSuccesed);
	}

	/// <summary>
	/// The user cancelled before paying.
	/// </summary>
	protected void UserCanceled()
	{
		SendCanceled(CANCEL_STATUS_USER);
	}

	/// <summary>
	/// The store failed the payment.
	/// </summary>
	protected void StoreKitFailed()
	{
		SendCanceled(CANCEL_STATUS_FAILED);
	}

	void SendCanceled(int in_status)
	{
		SetLog("canceled " + in_status);
		SetPurchaseStatus(BUY_STATE.NONE);
		updData(MakeCanceledConnect(in_status));
	}

	protected void SuccecedSendErrorLog(object in_json)
	{
		PopCanceledMessage();
	}

	protected void FaildSendErrorLog(object in_json)
	{
		PopCanceledMessage();
	}

	protected void ConnectErroredWhenSendError(int in_kind, float in_wait)
	{
		PopCanceledMessage();
	}

	void PopCanceledMessage()
	{
		popErrorWindow("購入できませんでした。", PurchaseEndSuccesed);
	}

	/// <summary>
	/// Removes in_productId from the comma-separated product ids kept under in_key.
	/// </summary>
	protected void DeleteProductID(string in_key, string in_productId)
	{
		List<string> ids = new List<string>(PlayerPrefs.GetString(in_key, string.Empty).Split(','));
		ids.Remove(in_productId);
		PlayerPrefs.SetString(in_key, string.Join(",", ids.ToArray()));
		PlayerPrefs.Save();
	}

	/// <summary>
	/// The purchase is over, whatever its end: another can start.
	/// </summary>
	protected virtual void PurchaseEndSuccesed()
	{
		if (buyingModal != null) Destroy(buyingModal);
		isBuying = false;
	}

	/// <summary>
	/// The store could not give the product's details: the purchase ends.
	/// </summary>
	public override void recvNG_Message()
	{
		SetPurchaseStatus(BUY_STATE.NONE);
		PurchaseEndSuccesed();
	}
}
