/*
 * Requests the areas that belong to one search band and returns them as a flat list through a
 * callback. GetBandAreaData stores the callback and sends the user id and band id. setJsonData
 * turns each "area_list" entry into a NewTourAreaInfo.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GetNewTourSearchBandAreaData : common_Controller
{
	#region Private Member

	private Action<List<NewTourAreaInfo>> onGetBandAreaDataEnd;

	#endregion
	
	#region Main Function
	
	/// <summary>
	/// エリアの取得
	/// </summary>
	/// <param name="in_onGetBandAreaDataEnd"></param>
	/// <param name="in_bandId"></param>
	public void GetBandAreaData (Action<List<NewTourAreaInfo>> in_onGetBandAreaDataEnd, int in_bandId) {
		
		// 終了時のデリゲートを保持
		onGetBandAreaDataEnd = in_onGetBandAreaDataEnd;
		// パラメータの作成
		ConnectContainer ConCon = new ConnectContainer ();
		ConCon.url = Def.URL_TOUR_NEW_GET_SEARCH_BAND_AREA_LIST;
		ConCon.key_value.Add ("user_id", UserData.id.ToString ());
		ConCon.key_value.Add ("band_id", in_bandId.ToString ());
		getJson (ConCon);
	}
	
	#endregion
	
	
	#region Common_Function
	
	public override void setJsonData (object i_json) {
		// 返り値格納領域
		List<NewTourAreaInfo> resultAreaList = new List<NewTourAreaInfo>();
		
		// Unlike the spot-based area request, a missing or malformed response still invokes the
		// callback, with an empty list rather than null.
		Dictionary<string, object> dic = i_json as Dictionary<string, object>;
		
		// エリア情報
		if( dic != null && dic.ContainsKey( "area_list" ) ) {
			Dictionary<string, object> areaBaseList = dic[ "area_list" ] as Dictionary<string, object>;
			if (areaBaseList != null) {
				// Entries keep the dictionary's enumeration order, and their keys are ignored;
				// because results go into a list, repeated area ids are not checked.
				foreach (KeyValuePair<string, object> areaInfo in areaBaseList) {
					NewTourAreaInfo convertInfo = new NewTourAreaInfo ();
					convertInfo.setAreaInfoOneByMaster (areaInfo.Value as Dictionary<string, object>);
					
					// スポット情報に投入
					resultAreaList.Add (convertInfo);
				}
			}
		}
		
		// 終了デリゲートが受け取られているか
		if (onGetBandAreaDataEnd != null) {
			onGetBandAreaDataEnd (resultAreaList);
		}
	}
	
	#endregion
}
