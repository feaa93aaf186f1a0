/*
 * Requests the area list for one tour spot and hands the parsed result back through a callback.
 * GetAreaData stores the callback and sends the user id, spot id and area type through getJson.
 * setJsonData, which overrides the base handler, builds a NewTourSpotInfo from "spot_info" and
 * fills its areaList from "area_list".
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GetNewTourAreaData : common_Controller
{
	#region Private Member

	/// <summary>
	/// Holds only the latest callback, so a second request before the first reply replaces it.
	/// </summary>
	private Action<NewTourSpotInfo>	onGetAreaDataEnd;

	#endregion

	#region Main Function

	/// <summary>
	/// エリアの取得
	/// </summary>
	/// <param name="in_onGetAreaDataEnd"></param>
	/// <param name="in_spotId"></param>
	/// <param name="in_areaType"></param>
	public void GetAreaData (Action<NewTourSpotInfo> in_onGetAreaDataEnd, int in_spotId, int in_areaType = 0) {

		// 終了時のデリゲートを保持
		onGetAreaDataEnd = in_onGetAreaDataEnd;
		// パラメータの作成
		ConnectContainer ConCon = new ConnectContainer ();
		ConCon.url = Def.URL_TOUR_NEW_GET_AREA_LIST;
		ConCon.key_value.Add ("user_id", UserData.id.ToString ());
		ConCon.key_value.Add ("tour_spot_id", in_spotId.ToString ());
		ConCon.key_value.Add ("area_type", in_areaType.ToString ());
		getJson (ConCon);
	}

	#endregion


	#region Common_Function

	public override void setJsonData (object i_json) {
		// 返り値格納領域
		NewTourSpotInfo resultSpotInfo = null;
		
		Dictionary<string, object> dic = i_json as Dictionary<string, object>;
		// A response that is not a dictionary returns without invoking the callback, so a waiting
		// caller never hears back.
		if( dic == null ) {
			return;
		}
		
		// スポット情報
		if( dic.ContainsKey( "spot_info" ) ) {
			Dictionary<string, object> spotInfoList = dic[ "spot_info" ] as Dictionary<string, object>;
			resultSpotInfo = new NewTourSpotInfo( spotInfoList );
		}

		// エリア情報
		if( dic.ContainsKey( "area_list" ) && resultSpotInfo != null ) {
			Dictionary<string, object> areaBaseList = dic[ "area_list" ] as Dictionary<string, object>;
			if (areaBaseList != null) {
				foreach (KeyValuePair<string, object> areaInfo in areaBaseList) {
					NewTourAreaInfo convertInfo = new NewTourAreaInfo ();
					convertInfo.setAreaInfoOneByMaster (areaInfo.Value as Dictionary<string, object>);

					// スポット情報に投入
					resultSpotInfo.areaList.Add (convertInfo.id, convertInfo);
				}
			}
		}

		// 終了デリゲートが受け取られているか
		if (onGetAreaDataEnd != null) {
			onGetAreaDataEnd (resultSpotInfo);
		}
	}

	#endregion
}
