/*
 * Wraps a store purchase flow in callbacks: SetActive stores five handlers and a product id, then
 * at once fires the prepare handler. A products response always fires the failed-products handler,
 * and starting a purchase always reports failure with an empty summary, so the stored success
 * handler is not invoked by this class.
 */
using UnityEngine;
using System;

public class UnityStoreKit : MonoBehaviour {
	System.Action CallBackStartPrePare;
	System.Action CallBackFailedProductsResponse;
	System.Action CallBackStartPurchase;
	System.Action<string> CallBackEndAppStoreFail;
	System.Action<string> CallBackEndAppStoreSuccess;
	int state;
	string ptitle,pdescription,pprice;
	string productId = "m_stone_12";
	string receipt_key = string.Empty;
	string befName;
	string receiptStr;

	int buy_coin;
	int syori_cnt;

	/// <summary>
	/// The handlers must be set here before prepareStore, SKProductsResponse or SKPurchaseFailed
	/// run, because those call them with no null check, and a null handler throws
	/// NullReferenceException.
	/// </summary>
	public void SetActive(string buy_str, System.Action startPrePare,System.Action failedResponce,System.Action startPurchase, System.Action<string> endAppStoreFail,System.Action<string> endAppStoreSuccess) {
		CallBackStartPrePare			= startPrePare;
		CallBackFailedProductsResponse	= failedResponce;
		CallBackStartPurchase			= startPurchase;
		CallBackEndAppStoreFail			= endAppStoreFail;
		CallBackEndAppStoreSuccess		= endAppStoreSuccess;

		// buy_str overrides the default product id set in the field initializer.
		productId = buy_str;

		prepareStore();
	}

	/// <summary>
	/// 購入前処理開始
	/// </summary>

	public void prepareStore(){
		CallBackStartPrePare();
	}

	/// <summary>
	/// ProductsResponseの処理
	/// </summary>
	/// <param name="products">Products.</param>
	public void SKProductsResponse(string products) {
		CallBackFailedProductsResponse();
	}

	/// <summary>
	/// 購入開始
	/// </summary>
	public void startPurchase(){
		// エラーが起きて購入出来なかった場合
		SKPurchaseFailed (string.Empty);
	}

	// 購入じゃないけど代用
	/// <summary>
	/// 購入出来なかったときの処理
	/// </summary>
	/// <param name="summary">Summary.</param>
	public void SKPurchaseFailed(string summary) {
		CallBackEndAppStoreFail(summary);
	}
}
