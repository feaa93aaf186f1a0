/*
 * Fetches the list of search bands and reports, for each band id, whether that band has new
 * content. GetSearchBandData stores the callback and sends the user id. setJsonData builds the
 * id-to-flag map from "band_list" and still invokes the callback with an empty map when the
 * response is bad.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GetNewTourSearchBandData : common_Controller
{
	#region Private Member
	
	private Action<Dictionary<int, bool>>	onGetBandSearchDataEnd;
	
	#endregion
	
	#region Main Function
	
	/// <summary>
	/// 検索バンドの取得
	/// </summary>
	/// <param name="in_onGetBandSearchDataEnd"></param>
	public void GetSearchBandData (Action<Dictionary<int, bool>> in_onGetBandSearchDataEnd) {
		
		// 終了時のデリゲートを保持
		onGetBandSearchDataEnd = in_onGetBandSearchDataEnd;
		// パラメータの作成
		ConnectContainer ConCon = new ConnectContainer ();
		ConCon.url = Def.URL_TOUR_NEW_GET_SEARCH_BAND_LIST;
		ConCon.key_value.Add ("user_id", UserData.id.ToString ());
		getJson (ConCon);
	}
	
	#endregion
	
	
	#region Common_Function
	
	public override void setJsonData (object i_json) {
		// 返り値格納領域
		Dictionary<int, bool> resultBandFlag = new Dictionary<int, bool>();
		
		Dictionary<string, object> dic = i_json as Dictionary<string, object>;
		
		// バンド情報
		if( dic != null && dic.ContainsKey( "band_list" ) ) {
			// A band_list value that is not an object is treated as empty rather than failing.
			Dictionary<string, object> bandList = dic[ "band_list" ] as Dictionary<string, object> ?? new Dictionary<string, object>();
			foreach (KeyValuePair<string, object> bandFlag in bandList ) {
				// バンドＩＤ
				int bandId = 0;
				try{
					// Keys that are not integers, such as "abc", are skipped, while "12" becomes
					// band 12.
					bandId = int.Parse(bandFlag.Key);
				} catch {
					continue;
				}
				// バンド新着情報
				bool bandNewFlag = false;
				Dictionary<string, object> bandNewInfo = bandFlag.Value as Dictionary<string, object>;
				if( bandNewInfo != null ) {
					// Only a new_flg of exactly 1 marks the band as new; any other number gives
					// false.
					bandNewFlag = Utility.changeIntItem(bandNewInfo, "new_flg", 0) == 1 ;
				}
				// IDに投入
				resultBandFlag.Add( bandId, bandNewFlag );
			}
		}
		
		// 終了デリゲートが受け取られているか
		if (onGetBandSearchDataEnd != null) {
			onGetBandSearchDataEnd (resultBandFlag);
		}
	}
	
	#endregion
}
