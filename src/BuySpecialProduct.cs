/*
 * Runs a shop of special products (happy bags) through an Android purchase component, from loading
 * the list to buying, restoring and consuming. InitItem creates and starts the purchase component,
 * then fetches the happy bag list and the purchase item master, links each bag to its purchase
 * item, and asks the store which products are still unconsumed. Any unconsumed products become
 * restore entries; otherwise the normal banners are built. A purchase first appends its product id
 * to a comma list in PlayerPrefs so an interrupted purchase can be found later; the id is removed
 * again on failure or when the item is consumed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

public class BuySpecialProduct : BuyItemBase
{
	/// <summary>
	/// Comma list of product ids whose purchase started but has not been consumed; SendStoreKit
	/// appends to it, GetCheckedData rewrites it, and FailedPurchase and ConsumeItem remove from it
	/// through DeleteProductID.
	/// </summary>
	public const string Key_HALFWAY_PURCHASE_PRODUCT_IDS = "HalfWay_Special_Product_Ids";
	public const string Key_PurchaseStatus = "PurchaseStatusSpecialProduct";
	/// <summary>
	/// Prefix only; GetReceipt appends the product id to form the real key.
	/// </summary>
	public const string PURCHASE_RECEIPT = "Purchase_Special_Product_Receipt";
	/// <summary>
	/// Comma list of every product id of purchaseType, rewritten each time GetEndPurchaseItemMaster
	/// runs.
	/// </summary>
	public const string PURCHASE_PRODUCT_IDS = "Purchase_Special_Product_Ids";
	public GameObject sendAppleStore;

	private PurchaseBase purchase;
	private Dictionary<string, CreateHappyBagItemOne> happyBagDict;
	/// <summary>
	/// Keyed by happy_bag_id; GetCheckedData replaces it with the restore entries when any exist.
	/// </summary>
	private Dictionary<int, HappyBagInfo> happyBagList;
	/// <summary>
	/// Looked up both by purchase_id and by getcntIndex.
	/// </summary>
	private Dictionary<int, PurchaseItemInfo> purchaseItemInfoList;
	private Dictionary<int, HappyBagInfo> restoreHappyBagList;
	private GetHappyBagData getHappyBagData;

	private UITable table;
	/// <summary>
	/// Product ids of purchaseType; GetCheckedData only accepts store results whose id is in this
	/// list.
	/// </summary>
	private List<string> purchaseItemProductIDList = new List<string>();
	/// <summary>
	/// Only purchase items whose purchase_type equals this value are offered and checked with the
	/// store.
	/// </summary>
	private int purchaseType = 1;

	public enum APPLE_STATUS
	{
		NONE			= 0,
		GET_INFO		= 1,
		BUY_START		= 2,
		GET_RECEPT		= 3,
		FAILED			= 4
	}
	/// <summary>
	/// GET_INFO is set in SendStoreKit and BUY_START in StartPurchase; EndAppStoreFail uses it to
	/// decide between a store failure and a user cancel.
	/// </summary>
	private APPLE_STATUS appleStatus;

	/// <summary>
	/// 区切り文字はPlayerPrefsと同じでコンマ.
	/// </summary>
	public static bool CheckReceiptSaved()
	{
		// Returns true if any entry is non-empty. Example: an empty string splits to [""] and
		// gives false, while ",A" gives true.
		string productIds = PlayerPrefs.GetString(Key_HALFWAY_PURCHASE_PRODUCT_IDS, string.Empty);
		string[] productIdArr = productIds.Split(',');
		for (int i = 0; i < productIdArr.Length; i++)
		{
			if (productIdArr[i].Length > 0) return true;
		}
		return false;
	}

	//	ショップアイテム作成
	protected override void InitItem()
	{
		SetLog("HappyBag setActive");
		//タイトルからのAppleStoreを消す.
		string sendAppleStoreName = "SendAppleStore";
		sendAppleStore = GameObject.Find(sendAppleStoreName);
		if (null != sendAppleStore)
		{
			Destroy(sendAppleStore);
		}
		// 初回作成時以外はDestroyしない
		if (null == purchase)
		{
			// The purchase object is made once and parented here, so later calls reuse it and only
			// repeat InitPurchase.
			GameObject purchaseCreate = new GameObject("purchase");
			purchase = purchaseCreate.AddComponent<PurchaseAndroid>();
			purchase.transform.parent = transform;
		}
		purchase.InitPurchase(InitPurchaseEnd);
	}

	private void InitPurchaseEnd(bool isSuccessed)
	{
		if (isSuccessed)
		{
			// Both dictionaries are renewed on every init; otherwise a rebuild would Add the same
			// product ids to happyBagDict again.
			happyBagDict = new Dictionary<string, CreateHappyBagItemOne>();
			happyBagList = new Dictionary<int, HappyBagInfo>();
			if (null == getHappyBagData)
			{
				GameObject getHappyBagDataObject = new GameObject("getHappyBagData");
				getHappyBagData = getHappyBagDataObject.AddComponent<GetHappyBagData>();
			}
			getHappyBagData.SetActive(GetEndHappyBagList);
		}
		else
		{
			// The error popup's close handler is PurchaseEndSuccesed, which ends the shop flow.
			popErrorWindow("課金処理が制限されています。\n\n設定を見直すか、時間をおいてもう一度実行してください。", PurchaseEndSuccesed);
		}
	}

	private void GetEndHappyBagList(Dictionary<int, HappyBagInfo> happyBagList)
	{
		this.happyBagList = happyBagList;
		// This gameObject is handed to the loaded master data controller as the receiver of the
		// purchase item master.
		GameObject loader = InstantiateObjects("Prefabs/D_ConnectObjects/", "00_DatMaster", gameObject);
		scene_Controller_MasterDat dat = loader.GetComponent<scene_Controller_MasterDat>();
		dat.GetPurchaseItemMaster(gameObject);
	}

	public void GetEndPurchaseItemMaster(Dictionary<int, PurchaseItemInfo> purchaseItemInfoList)
	{
		this.purchaseItemInfoList = purchaseItemInfoList;
		// Writes each bag's key onto its purchase item as product_sub_id; bags whose purchase_id
		// is absent are skipped. Example: bag key 12 with purchase_id 3 sets
		// purchaseItemInfoList[3].product_sub_id to "12".
		foreach (KeyValuePair<int, HappyBagInfo> pair in happyBagList)
		{
			if (this.purchaseItemInfoList.ContainsKey(pair.Value.purchase_id))
			{
				this.purchaseItemInfoList[pair.Value.purchase_id].product_sub_id = pair.Key.ToString();
			}
		}

		List<ProductInfo> productInfoList = new List<ProductInfo>();
		string resaveKey = string.Empty;
		int i = 0;
		foreach (PurchaseItemInfo info in this.purchaseItemInfoList.Values)
		{
			if (info.purchase_type != purchaseType) continue;

			ProductInfo productInfo = new ProductInfo(info.product_id, info.product_sub_id);
			productInfoList.Add(productInfo);
			purchaseItemProductIDList.Add(productInfo.productId);

			// Joins product ids with commas, e.g. A then B gives "A,B"; with no matching items an
			// empty string is saved.
			if (0 == i)
			{
				resaveKey = info.product_id;
			}
			else
			{
				resaveKey = resaveKey + "," + info.product_id;
			}
			i++;
		}
		PlayerPrefs.SetString(PURCHASE_PRODUCT_IDS, resaveKey);
		PlayerPrefs.Save();
		// GetCheckedData receives the products the store reports for these ids.
		purchase.CheckItemConsumed(productInfoList.ToArray(), GetCheckedData, null);
	}

	protected void MakeItemOne(HappyBagInfo happyBag)
	{
		//インスタンス化
		GameObject Item = Instantiate(shopItemPrefab);
		//親オブジェクトをセットしてサイズを調整
		setParent_Object(t_gridStone.transform, Item.transform);
		CreateHappyBagItemOne itemOne = Item.GetComponent<CreateHappyBagItemOne>();
		System.Action<HappyBagInfo> buyCallBack = null;
		// Restore entries send their button press to OnPushRestoreButton instead of a new
		// purchase.
		if (happyBag.restoreFlg)
		{
			buyCallBack = OnPushRestoreButton;
		}
		else
		{
			buyCallBack = OnPushBuyHappyBagButton;
		}

		itemOne.SetActive(happyBag, buyCallBack, RepositionTable);

		// A bag with no purchase item gets an empty product id; Dictionary.Add throws if two bags
		// resolve to the same id.
		string productId = string.Empty;
		if (purchaseItemInfoList.ContainsKey(happyBag.purchase_id))
		{
			productId = purchaseItemInfoList[happyBag.purchase_id].product_id;
		}
		happyBagDict.Add(productId, itemOne);
	}

	private void GetItemInfo()
	{
		//前回のオブジェクト削除
		DestroyAllChildren(t_gridStone);
		if(null == 		shopItemPrefab)
		{
			shopItemPrefab=Resources.Load( "Prefabs/3_ShopItems/HappyBagItem" ) as GameObject;
		}
		//アイテム作成
		foreach (HappyBagInfo item in happyBagList.Values)
		{
			MakeItemOne(item);
		}

		// Ready runs at once; it does not wait for the reposition coroutine.
		StartCoroutine(wait_reposition(t_gridStone.gameObject));
		Ready();
	}

	public void OnPushBuyHappyBagButton(HappyBagInfo happyBagInfo)
	{
		// The indexer throws if the purchase_id is missing, unlike the restore path, which falls
		// back to a price of 0.
		onPushBuyButton(
			happyBagInfo.purchase_id,
			purchaseItemInfoList[happyBagInfo.purchase_id].product_id,
			0,
			purchaseItemInfoList[happyBagInfo.purchase_id].money);
	}

	private void RepositionTable()
	{
		// The table is fetched on first use; each row calls this once its banner is placed.
		if (null == table)
		{
			table = t_gridStone.GetComponent<UITable>();
		}
		table.Reposition();
	}

	protected override void Ready()
	{
		base.Ready();
	}

	/// <summary>
	/// ロード用のモーダル
	/// </summary>
	IEnumerator WaitAndRead()
	{
		// Shows a loading modal for one second, closes it and then calls base.Ready directly.
		GameObject modal = popConnectingWindow("過去の購入情報を確認中・・・");
		yield return new WaitForSeconds(1f);//1.0秒間待つ
		modal.GetComponent<message_Controller_Modal_Loading>().CloseMessage(false);
		base.Ready();
	}

	private string GetPurchaseData(string data, string before, string after)
	{
		// Decodes Base64 as UTF-8, replaces before with after, then reshapes the text. Removing
		// "==" must come before turning "=" into ":", or "==" would become "::". Example:
		// "a=1;\n}" becomes "a:1,\n}" and then "a:1\n}".
		byte[] bytes = System.Convert.FromBase64String(data);
		string str = System.Text.Encoding.UTF8.GetString(bytes);
		str = str.Replace(before, after);
		str = str.Replace("==", string.Empty);
		str = str.Replace("=", ":");
		str = str.Replace(";", ",");
		str = str.Replace(",\n}", "\n}");
		return str;
	}

	private void GetCheckedData(ProductInfo[] products)
	{
		string resaveKey = string.Empty;
		// key:HappyBagInfo.happy_bag_id value:HappyBagInfo
		restoreHappyBagList = new Dictionary<int, HappyBagInfo>();
		List<int> restorePurchaseIDList = new List<int>();
		restoreHappyBagList.Clear();
		foreach (ProductInfo item in products)
		{
			// A product counts as unconsumed only if it has a receipt, passes ProductCheckOK and
			// belongs to this shop's product list.
			if (item.receipt.Length > 0 && item.ProductCheckOK()
				&& purchaseItemProductIDList.Contains(item.productId))
			{
				HappyBagInfo hb = new HappyBagInfo();
				// productSubId holds the happy bag key written earlier; int.Parse throws on a
				// non-numeric value, and Add throws on a repeated id.
				hb.happy_bag_id = int.Parse(item.productSubId);
				hb.restoreProductInfo = item;
				hb.restoreFlg = true;
				restoreHappyBagList.Add(hb.happy_bag_id, hb);
				restorePurchaseIDList.Add(hb.happy_bag_id);
				
				if (resaveKey.Length == 0)
				{
					resaveKey = item.productId;
				}
				else
				{
					resaveKey = resaveKey + "," + item.productId;
				}
			}
		}
		// リストア対象商品IDをローカルに保持するのみ
		PlayerPrefs.SetString(Key_HALFWAY_PURCHASE_PRODUCT_IDS, resaveKey);
		PlayerPrefs.Save();

		if (restoreHappyBagList.Count > 0)
		{
			// When restores exist, only restore entries are shown and the normal bags are not
			// listed.
			happyBagList = restoreHappyBagList;
			if (null == getHappyBagData)
			{
				GameObject getHappyBagDataObject = new GameObject("getHappyBagData");
				getHappyBagData = getHappyBagDataObject.AddComponent<GetHappyBagData>();
			}
			// Full bag data for these ids arrives in GetEndRestoreHappyBag, which keeps the
			// restore details.
			getHappyBagData.GetHappyBagOne(restorePurchaseIDList, GetEndRestoreHappyBag);
			// The notice is stored on the modal so its back button can close it.
			GameObject modal = GameObject.Find("HappyBagModal");
			if(null != modal)
			{
				modal.GetComponent<CreateHappyBagModal>().gPopWindow = popErrorWindow("バナーをタップして\n以前の購入情報のご確認をお願いします。");
			}
		}
		else
		{
			GetItemInfo();
		}
	}

	private void GetEndRestoreHappyBag(Dictionary<int, HappyBagInfo> restoreList)
	{
		// Keeps the fetched data but copies the receipt and restore flag from the placeholder;
		// fetched ids with no placeholder are ignored.
		foreach (KeyValuePair<int, HappyBagInfo> pair in restoreList)
		{
			if (happyBagList.ContainsKey(pair.Key))
			{
				pair.Value.restoreProductInfo = happyBagList[pair.Key].restoreProductInfo;
				pair.Value.restoreFlg = happyBagList[pair.Key].restoreFlg;
				happyBagList[pair.Key] = pair.Value;
			}
		}
		GetItemInfo();
	}

	//	痛恨のエラー
	private void GetRestoreFailed()
	{
	}
	
	/// リストア.
	private void OnPushRestoreButton(HappyBagInfo happybag)
	{
		// Shadows the field; the restore call always passes type 0.
		int purchaseType = 0;
		int money = 0;
		// Price falls back to 0 when the purchase item is unknown.
		if (purchaseItemInfoList.ContainsKey(happybag.purchase_id))
		{
			money = purchaseItemInfoList[happybag.purchase_id].money;
		}
		OnPushRestore(
			happybag.purchase_id
			, happybag.restoreProductInfo.productId, purchaseType, money
			, happybag.restoreProductInfo.receipt
			, happybag.restoreProductInfo.productSubId
			, happybag.restoreProductInfo.signature);
	}

	//課金ステータスのセット
	protected override void SetPurchaseStatus(BuyItemBase.BUY_STATE state)
	{
		purchaseStatus = state;
		// Persisted so the status survives a restart.
		PlayerPrefs.SetInt(Key_PurchaseStatus, (int)purchaseStatus);
		PlayerPrefs.Save();
	}

	/// 課金時の処理
	protected override void SendStoreKit(string stoneKey)
	{
		// If no item has this product id, an empty PurchaseItemInfo is used to build the request.
		PurchaseItemInfo info = new PurchaseItemInfo();
		foreach (PurchaseItemInfo item in purchaseItemInfoList.Values)
		{
			if (item.product_id == stoneKey)
			{
				info = item;
				break;
			}
		}

		//ストア情報の取得開始
		appleStatus = APPLE_STATUS.GET_INFO;
		//モーダル削除
		if(null != GameObject.Find("C10_Panel_Modal"))
		{
			Destroy(GameObject.Find("C10_Panel_Modal"));
		}
		//modal生成
		buyingModal = InstantiateObjects( "Prefabs/C_CommonItems/" , "C10_Panel_Modal" , Anchorobj );
		buyingModal.name = modalName;
		buyingModal.GetComponent<message_Controller>().setActive( message_Controller.MODAL_TYPE.MODAL_ELSE , "" , "" , "アイテム情報を取得中・・・" , null , null );
		//深度合わせ
		buyingModal.transform.localPosition = buyingModal.transform.localPosition + new Vector3(0 , 0 , -10);

		ProductInfo productInfo = new ProductInfo(info.product_id, info.product_sub_id);

		// Saved before the purchase starts so CheckReceiptSaved and the next check can find an
		// interrupted purchase. Example: "A" becomes "A,B" when B is bought.
		string saveString = PlayerPrefs.GetString(Key_HALFWAY_PURCHASE_PRODUCT_IDS, string.Empty);
		if (saveString.Length == 0)
		{
			saveString = productInfo.productId;
		}
		else
		{
			saveString = saveString + ',' + productInfo.productId;
		}
		PlayerPrefs.SetString(Key_HALFWAY_PURCHASE_PRODUCT_IDS, saveString);
		PlayerPrefs.Save();
		purchase.PurchaseItem(productInfo, StartPurchase, SuccessedPurchase, FailedPurchase);
	}

	/// <summary>
	/// Androidでは購入時に受領済みになるのでFailedCall、Missencall->OneceCallBackが異なる
	/// </summary>
	protected override ConnectContainer MakeSuccesedConnect(string sendString, string subString, string signature, System.Action<object> successed, System.Action<object> missed)
	{
		ConnectContainer buyStone = new ConnectContainer();
		// The purchase item is picked by getcntIndex; is_sandbox is always "1" and the OS string
		// is sent under ios_version.
		buyStone.url = serverConfig.home_dir + "Shop/purchaseItemAndroid";
		buyStone.key_value.Add("user_id", UserData.id.ToString());
		buyStone.key_value.Add("purchase_id", purchaseItemInfoList[getcntIndex].purchase_id);
		buyStone.key_value.Add("happybag_id", subString);
		buyStone.key_value.Add("receipt", sendString);
		buyStone.key_value.Add("signature", signature);
		buyStone.key_value.Add("is_sandbox", "1");
		buyStone.key_value.Add("ios_version", SystemInfo.operatingSystem);
		buyStone.SuccessedCallBack = successed;
		buyStone.MissedCallBack = missed;
		// Connection errors after a successful store purchase go to FailedSendErrorWhenSucceced.
		buyStone.ConnectErrorCallBack = FailedSendErrorWhenSucceced;
		return buyStone;
	}

	protected override ConnectContainer MakeCanceledConnect(int sendStatus)
	{
		ConnectContainer cardCanceled = new ConnectContainer();
		cardCanceled.url = serverConfig.home_dir + "Shop/purchaseCancel";
		cardCanceled.key_value.Add("user_id", UserData.id.ToString());
		cardCanceled.key_value.Add("purchase_id", purchaseItemInfoList[getcntIndex].purchase_id);
		// The happy bag id sent is the product_sub_id set in GetEndPurchaseItemMaster.
		cardCanceled.key_value.Add("happybag_id", purchaseItemInfoList[getcntIndex].product_sub_id);
		//購入コード
		cardCanceled.key_value.Add("status", sendStatus.ToString());
		cardCanceled.key_value.Add("ios_version", SystemInfo.operatingSystem);

		//success
		cardCanceled.SuccessedCallBack = SuccecedSendErrorLog;
		cardCanceled.MissedCallBack = FaildSendErrorLog;
		cardCanceled.ConnectErrorCallBack = ConnectErroredWhenSendError;
		return cardCanceled;
	}

	//	購入が成功しました
	private void SuccessedPurchase(ProductInfo product, string receipt, string signature)
	{
		GetReceipt(product, receipt, signature);
	}

	/// <summary>
	/// 購入失敗
	/// </summary>
	private void FailedPurchase(ProductInfo product, string err)
	{
		// The failed id is removed from the halfway list before the failure is reported.
		DeleteProductID(Key_HALFWAY_PURCHASE_PRODUCT_IDS, product.productId);
		EndAppStoreFail();
	}

	private void test()
	{
		StartPrepareStore();
		EndAppStoreFail();
	}

	public void StartPrepareStore()
	{
		SetLog("startPrepareStore");
	}

	public void StartPurchase()
	{
		SetLog("startPurchase1");
		// From here on a failure counts as a store failure rather than a cancel.
		appleStatus = APPLE_STATUS.BUY_START;
		SetPurchaseStatus(BUY_STATE.SEND_PURCHASE);
		//モーダル削除
		if(null != buyingModal)
		{
			Destroy(buyingModal);
		}
		//modal生成
		buyingModal = InstantiateObjects( "Prefabs/C_CommonItems/" , "C10_Panel_Modal" , Anchorobj );
		buyingModal.name = modalName;
		buyingModal.GetComponent<message_Controller>().setActive( message_Controller.MODAL_TYPE.MODAL_ELSE , "" , "" , "課金処理中です・・・" , null , null );
		//深度合わせ
		buyingModal.transform.localPosition = buyingModal.transform.localPosition + new Vector3(0 , 0 , -10);
		SetLog("startPurchase2");
	}

	public void FailedProductsResponse()
	{
		SetLog("FailedProductsResponse");
		//モーダル削除
		if(null != buyingModal)
		{
			Destroy(buyingModal);
		}
		// Removes both the referenced modal and any found by name, so no second modal stays
		// behind.
		if(null != GameObject.Find(modalName))
		{
	 		Destroy(GameObject.Find(modalName));
		}
		//modal生成
		buyingModal = InstantiateObjects( "Prefabs/C_CommonItems/" , "C10_Panel_Modal" , Anchorobj );
		buyingModal.name = modalName;
		// Closing this notice calls recvNG_Message.
		buyingModal.GetComponent<message_Controller>().setActive( message_Controller.MODAL_TYPE.MODAL_CANCEL , "" , "" , "課金アイテムの取得に失敗しました。" , null , recvNG_Message );
		//深度合わせ
		buyingModal.transform.localPosition = buyingModal.transform.localPosition + new Vector3(0 , 0 , -10);
	}

	//////AppStore課金終了　
	public void EndAppStoreFail()
	{
		SetLog("EndAppStoreFail");
		switch(appleStatus)
		{
		case APPLE_STATUS.BUY_START:
			StoreKitFailed();
			break;
		default:
			UserCanceled();
			break;
		}
	}

	protected override void ErroredAndPassedReceipt()
	{
		base.ErroredAndPassedReceipt();
		// After the base handling, the item is consumed so the store can sell it again.
		ConsumeItem();
	}

	//////AppStore課金終了　
	public void GetReceipt(ProductInfo product, string decodeString, string signature)
	{
		SetLog("EndAppStoreSuccess:" + decodeString);
		string productId = product.productId;
		string productSubId = product.productSubId;
		// Stored as "subId:receipt"; for product X with sub id 12 the key is PURCHASE_RECEIPT +
		// "X" and the value "12:" followed by the receipt.
		PlayerPrefs.SetString(PURCHASE_RECEIPT + productId, productSubId + ":" + decodeString);
		PlayerPrefs.Save();
		EndStoreKitSuccess(decodeString, product.productSubId, signature);
	}

	protected override void ConsumeItem()
	{
		// Rebuilds the product from the item at getcntIndex, the same one sent to the server.
		PurchaseItemInfo info = purchaseItemInfoList[getcntIndex];
		ProductInfo productInfo = new ProductInfo(info.product_id, info.product_sub_id);
		purchase.ConsumeItem(productInfo, ConsumeSuccessed, null);
		// The halfway id is removed right after the request, without waiting for ConsumeSuccessed.
		DeleteProductID(Key_HALFWAY_PURCHASE_PRODUCT_IDS, productInfo.productId);
	}

	protected override void PopPurchaseSuccessMessage()
	{
		//モーダル生成
		buyingModal = InstantiateObjects( "Prefabs/C_CommonItems/" , "C10_Panel_Modal" , Anchorobj );
		message_Controller message_controller = buyingModal.GetComponent<message_Controller>();
		// Gives an empty name if no listed bag has this purchase_id.
		string happyBagName = GetHappyBagName(purchaseItemInfoList[getcntIndex].purchase_id);
		message_controller.setActive( message_Controller.MODAL_TYPE.MODAL_OK , "" , "" , happyBagName + "の購入が完了しました。\nプレゼントボックスをご確認ください" , PurchaseEndSuccesed);
		buyingModal.name = modalName;
		//深度合わせ
		buyingModal.transform.localPosition = buyingModal.transform.localPosition + new Vector3(0 , 0 , -10);
	}

	private string GetHappyBagName(int in_purchase_id)
	{
		// Linear search; the first bag with the purchase_id wins.
		foreach (HappyBagInfo info in happyBagList.Values)
		{
			if (info.purchase_id == in_purchase_id)
			{
				return info.happy_bag_name;
			}
		}
		return string.Empty;
	}

	private void ConsumeSuccessed()
	{
		
	}
}

/// <summary>
/// Holds two strings, both set to empty by the constructor.
/// </summary>
class PurchaseClass
{
	public string purchaseInfo;
	public string purchaseDate;
	
	public PurchaseClass()
	{
		purchaseInfo = string.Empty;
		purchaseDate = string.Empty;
	}
}
