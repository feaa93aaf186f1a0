/*
 * Sends analytics events through the Adjust SDK, looking up each event's token and revenue flag by
 * name in a table built from the AdjustSettings resource. The public methods for tutorial steps,
 * purchases, and daily and monthly logins each build an event name and pass it to
 * TrackAdjustEvent. Purchase, DAU and MAU tracking keep PlayerPrefs markers so that
 * first-purchase, daily and monthly events go out at most once per device for each case. Login
 * dates are compared with UserData.server_date rather than the device clock.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Linq;
using UnityEngine;
using com.adjust.sdk;

/// <summary>
/// Adjustに関連するリファレンス⇒https://github.com/adjust/unity_sdk
/// </summary>
public class AdjustManager : MonoBehaviour {

	/// <summary>
	/// Maps each event name to its token and wallet flag; the constructor replaces this with the
	/// table loaded from the resource.
	/// </summary>
	public Dictionary<string,AdjustSettings.AdjustData> adjustEventList = new Dictionary<string, AdjustSettings.AdjustData> () ;

	protected static AdjustManager		instance;
	private List<adjustParamter>	adjustParameters = new List<adjustParamter>();

	// インスタンス
	public static AdjustManager Instance{
		get {
			if (instance == null) {
				instance = new AdjustManager ();
			}
			return instance;
		}
	}

	public AdjustManager(){
		GetAdjustEvents();
	}

	/// <summary>
	///	 登録したAdjustEventの取得
	/// </summary>
	private void GetAdjustEvents(){
		var adjustSettings = Resources.Load<AdjustSettings>("Adjust/AdjustSettings");
		// ToDictionary throws on a repeated key, so every event name in the settings asset must be
		// unique.
		adjustEventList = 
			adjustSettings.adjustEvents.ToDictionary(
				adjustEvnet => adjustEvnet.name, 
				adjustEvent => adjustEvent.adjustData
			);
	}

	public enum eAdjustParamterType{
		None,
		Callback,
		Parameter,
	}

	public class adjustParamter{
		public string key;
		public string value;
	}

	private void SetAdjustParamter(List<adjustParamter> parameters){
		this.adjustParameters = parameters;
	}

	/// <summary>
	/// Adjustイベントの送信
	/// </summary>
	/// <param name="adjustEventName">Key：Adjustで登録した時に入力したeventName</param>
	/// <param name="price">金額</param>
	/// <param name="adjustParamterType">パラメータの送信種別</param>
	private void TrackAdjustEvent(string adjustEventName,int price = 0, eAdjustParamterType adjustParamterType = eAdjustParamterType.None){

		// A name missing from the table is ignored without sending or logging anything.
		if(adjustEventList.ContainsKey (adjustEventName)) {
			
			AdjustSettings.AdjustData adjustData;

			adjustEventList.TryGetValue (adjustEventName, out adjustData);

			AdjustEvent adjustEvent = new AdjustEvent (adjustData.token);

			if (this.adjustParameters.Count > 0) {
				//パラメータの送信
				foreach (adjustParamter param in this.adjustParameters) {
					// With the default None, stored parameters are not attached to the event.
					switch (adjustParamterType) {
					case eAdjustParamterType.Callback:
						adjustEvent.addCallbackParameter (param.key, param.value);
						break;
					case eAdjustParamterType.Parameter:
						adjustEvent.addPartnerParameter(param.key, param.value);
						break;
					default:
						break;
					}
				}
			}

			//課金発生の設定確認
			if (adjustData.isWallet) {
				// Revenue is reported in yen from the whole-number price, and only for entries
				// marked isWallet.
				adjustEvent.setRevenue (price, "JPY");
			}

			Adjust.trackEvent (adjustEvent);
			Debug.Log ("track adjust name : " + adjustEventName + " token : " + adjustData.token + " is wallet : " + adjustData.isWallet + ((adjustData.isWallet)? " price : " + price : String.Empty));
		}
	}


	/// <summary>
	/// チュートリアルの各ステップで実行
	/// </summary>
	/// <param name="tutorialStep">Tutorial step.</param>
	public void AdjustTutorial (int tutorialStep) {
		// For example, step 3 looks up the entry named "TutorialStep_3".
		string eventId = "TutorialStep_" + tutorialStep;
		TrackAdjustEvent (eventId);
	}
		
	/// <summary>
	/// ウォレット購入で実行
	/// </summary>
	/// <param name="productID">Product I.</param>
	/// <param name="price">Price.</param>
	public void AdjustWallet(string productID, int price) {
		if (!adjustEventList.ContainsKey(productID)) {
			// Unregistered product IDs fall back to a shared entry, so their first-purchase name
			// becomes "first_sb69_productid_other".
			productID = "sb69_productid_other";
		}

		//初回課金かどうか判定
		if(PlayerPrefs.GetInt("AdjustFirstPurchase") == 0){

			// The first purchase sends two events: this first_ variant and then the regular one
			// below. The marker is set even if no first_ entry is registered.
			TrackAdjustEvent("first_" + productID, price);

			PlayerPrefs.SetInt("AdjustFirstPurchase", 1);

		}

		TrackAdjustEvent(productID, price);
	}


	/// <summary>
	/// ログイン時に日ごとでDAUを送信する。
	/// </summary>
	public void AdjustDAU(){

		bool isSendAdjustDAU = false;

		string dau = PlayerPrefs.GetString("LoginDateTimeDAU", string.Empty);

		//DAUの送信履歴がある場合
		if (dau != string.Empty) {

			// The stored value is written as yyyy/MM/dd by the branch below.
			DateTime loginDauDateTime =	Utility.changeDateTime(dau);
			//ローカルの最終ログイン日が今日と違っていたら
			if(loginDauDateTime.Date != UserData.server_date.Date){
				isSendAdjustDAU = true;
			}

			//DAUの送信履歴がない場合
		} else {
			isSendAdjustDAU = true;
		}


		if (isSendAdjustDAU) {
			//ログインしている日時を格納
			PlayerPrefs.SetString ("LoginDateTimeDAU",UserData.server_date.ToString("yyyy/MM/dd")); 
			//DAUのAdjustイベントを送信
			TrackAdjustEvent ("DAU");
		} 
	}

	/// <summary>
	/// ログイン時に月ごとでMAUを送信する。
	/// </summary>
	public void AdjustMAU(){

		bool isSendAdjustMAU = false;

		string mau = PlayerPrefs.GetString("LoginDateTimeMAU", string.Empty);

		//MAUの送信履歴がある場合
		if (mau != string.Empty) {

			DateTime loginMauDateTime =	Utility.changeDateTime(mau);

			// Both dates are reduced to the first of their month, so a send on the last day of one
			// month and a login on the first day of the next still differ and trigger MAU.
			DateTime loginDateTmp = new DateTime (loginMauDateTime.Date.Year, loginMauDateTime.Date.Month, 1);
			DateTime  serverTimeDateTmp = new DateTime (UserData.server_date.Date.Year, UserData.server_date.Date.Month, 1);

			//ローカルの最終ログイン月が今月と違っていたら
			if(loginDateTmp != serverTimeDateTmp){
				isSendAdjustMAU = true;
			}

			//MAUの送信履歴がない場合
		} else {
			isSendAdjustMAU = true;
		}


		if (isSendAdjustMAU) {
			//ログインしている日時を格納
			PlayerPrefs.SetString ("LoginDateTimeMAU",UserData.server_date.ToString("yyyy/MM/dd")); 
			//MAUのAdjustイベントを送信
			TrackAdjustEvent ("MAU");
		} 
	}
}
