/*
 * The stone (melodycyan) shop: the stone products of the purchase item master, bought through the
 * iOS store (UnityStoreKit on "SendAppleStore"). The receipt goes to index/purchaseCoin, which
 * gives the stones; a cancelled or failed purchase is reported to index/purchaseCancel. The purchase
 * state is kept under "PurchaseStatus" and the store's receipt under PURCHASE_RECEIPT until the
 * server has it; a receipt left there is sent again when the shop opens.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BuyMelodycyan : BuyItemBase
{
	public const string Key_PurchaseStatus = "PurchaseStatus";
	public const string PURCHASE_RECEIPT = "Purchase_Receipt";
	const int PURCHASE_TYPE_STONE = 0;

	public GameObject sendAppleStore;
	private Dictionary<int, PurchaseItemInfo> stoneList = new Dictionary<int, PurchaseItemInfo>();

	/// <summary>
	/// A receipt of a stone purchase is waiting to be sent to the server.
	/// </summary>
	public static bool CheckReceiptSaved()
	{
		return PlayerPrefs.GetString(PURCHASE_RECEIPT, string.Empty).Length > 0;
	}

	protected override void InitItem()
	{
		GameObject loader = InstantiateObjects("Prefabs/D_ConnectObjects/", "00_DatMaster", gameObject);
		loader.GetComponent<scene_Controller_MasterDat>().GetPurchaseItemMaster(gameObject);
	}

	/// <summary>
	/// One button (Prefabs/3_ShopItems/StoneItem) for each stone product, named after its purchase_id.
	/// </summary>
	public void GetEndPurchaseItemMaster(Dictionary<int, PurchaseItemInfo> purchaseItemInfoList)
	{
		stoneList.Clear();
		DestroyAllChildren(t_gridStone);
		GameObject prefab = Resources.Load("Prefabs/3_ShopItems/StoneItem") as GameObject;
		foreach (PurchaseItemInfo info in purchaseItemInfoList.Values)
		{
			if (info.purchase_type != PURCHASE_TYPE_STONE) continue;
			stoneList.Add(info.purchase_id, info);
			GameObject item = InstantiateObjects(prefab, t_gridStone);
			item.name = info.purchase_id.ToString();
			item.GetComponentInChildren<UILabel>().text = info.purchase_name + "\n" + info.money + "円";
			UIButtonMessage button = item.GetComponent<UIButtonMessage>();
			button.target = gameObject;
			button.functionName = "OnPushStoneItem";
		}
		StartCoroutine(wait_reposition(t_gridStone.gameObject));
		Ready();
	}

	protected override void Ready()
	{
		base.Ready();
		// purchase_id:receipt of a purchase whose receipt the server did not get
		string[] saved = PlayerPrefs.GetString(PURCHASE_RECEIPT, string.Empty).Split(new[] { ':' }, 2);
		PurchaseItemInfo info;
		if (saved.Length == 2 && stoneList.TryGetValue(Utility.changeIntItem(saved[0]), out info))
		{
			OnPushRestore(info.purchase_id, info.product_id, PURCHASE_TYPE_STONE, info.money, saved[1], string.Empty, string.Empty);
		}
	}

	void OnPushStoneItem(GameObject in_item)
	{
		PurchaseItemInfo info = stoneList[Utility.changeIntItem(in_item.name)];
		onPushBuyButton(info.purchase_id, info.product_id, PURCHASE_TYPE_STONE, info.money);
	}

	protected override void SetPurchaseStatus(BUY_STATE state)
	{
		base.SetPurchaseStatus(state);
		PlayerPrefs.SetInt(Key_PurchaseStatus, (int)state);
		if (state == BUY_STATE.NONE)
		{
			PlayerPrefs.DeleteKey(PURCHASE_RECEIPT);
		}
		PlayerPrefs.Save();
	}

	protected override void SendStoreKit(string stoneKey)
	{
		if (sendAppleStore != null)
		{
			Destroy(sendAppleStore);
		}
		sendAppleStore = new GameObject("SendAppleStore");
		sendAppleStore.AddComponent<UnityStoreKit>().SetActive(stoneKey, StartPrepareStore, FailedProductsResponse, StartPurchase, EndAppStoreFail, EndAppStoreSuccess);
	}

	void StartPrepareStore()
	{
		SetLog("startPrepareStore");
		SetPurchaseStatus(BUY_STATE.SEND_PURCHASE);
		sendAppleStore.GetComponent<UnityStoreKit>().startPurchase();
	}

	void FailedProductsResponse()
	{
		SetLog("FailedProductsResponse");
		popErrorWindow("課金アイテムの取得に失敗しました。", recvNG_Message);
	}

	void StartPurchase()
	{
		SetLog("startPurchase");
	}

	void EndAppStoreFail(string in_summary)
	{
		SetLog("EndAppStoreFail " + in_summary);
		StoreKitFailed();
	}

	void EndAppStoreSuccess(string in_receipt)
	{
		SetLog("EndAppStoreSuccess");
		PlayerPrefs.SetString(PURCHASE_RECEIPT, getcntIndex + ":" + in_receipt);
		PlayerPrefs.Save();
		EndStoreKitSuccess(in_receipt, string.Empty, string.Empty);
	}

	protected override ConnectContainer MakeSuccesedConnect(string sendString, string subString, string signature, Action<object> successed, Action<object> missed)
	{
		ConnectContainer con = new ConnectContainer();
		con.url = serverConfig.home_dir + serverConfig.idx_parchase;
		con.key_value.Add("user_id", UserData.id.ToString());
		con.key_value.Add("purchase_id", getcntIndex);
		con.key_value.Add("receipt", sendString);
		con.SuccessedCallBack = successed;
		con.MissedCallBack = missed;
		con.ConnectErrorCallBack = FailedSendErrorWhenSucceced;
		return con;
	}

	protected override ConnectContainer MakeCanceledConnect(int sendStatus)
	{
		ConnectContainer con = new ConnectContainer();
		con.url = serverConfig.home_dir + serverConfig.idx_purCancel;
		con.key_value.Add("user_id", UserData.id.ToString());
		con.key_value.Add("purchase_id", getcntIndex);
		con.key_value.Add("status", sendStatus.ToString());
		con.SuccessedCallBack = SuccecedSendErrorLog;
		con.MissedCallBack = FaildSendErrorLog;
		con.ConnectErrorCallBack = ConnectErroredWhenSendError;
		return con;
	}
}
