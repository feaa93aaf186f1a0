/*
 * Fetches the user's tour spots together with the most recently added area, and returns both
 * through one callback. setJsonData builds a map from spot id to NewTourSpotInfo out of
 * "spot_list". It then reads "new_area_info" to produce the new-area object and its spot id.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GetNewTourSpotData : common_Controller
{
	private Action<Dictionary<int, NewTourSpotInfo>, int, NewTourAreaInfo> onGetSpotDataEnd;
	
	/// <summary>
	/// スポットの取得
	/// </summary>
	/// <param name="in_onGetSpotDataEnd"></param>
	public void GetSpotData (Action<Dictionary<int, NewTourSpotInfo>, int, NewTourAreaInfo> in_onGetSpotDataEnd)
	{
		// 終了時のデリゲートを保持

		onGetSpotDataEnd = in_onGetSpotDataEnd;

		// パラメータの作成
		ConnectContainer ConCon = new ConnectContainer ();
		ConCon.url = Def.URL_TOUR_NEW_GET_SPOT_LIST;
		ConCon.key_value.Add ("user_id", UserData.id.ToString ());
		getJson (ConCon);
	}

	public override void setJsonData (object i_json)
	{
		// 返り値格納領域
		Dictionary<int, NewTourSpotInfo> resultSpots = new Dictionary<int, NewTourSpotInfo>();
		int resultNewSpotId = 0;
		NewTourAreaInfo resultNewAreaInfo = null;

		Dictionary<string, object> dic = i_json as Dictionary<string, object>;
		// Returns without calling back if the response is not a dictionary.
		if( dic == null ) {
			return;
		}

		// スポットリスト
		if( dic.ContainsKey( "spot_list" ) ) {
			Dictionary<string, object> spotList = dic[ "spot_list" ] as Dictionary<string, object>;
			if( spotList != null ) {
				foreach (KeyValuePair<string, object> spotInfo in spotList) {
					NewTourSpotInfo convertInfo = new NewTourSpotInfo (spotInfo.Value as Dictionary<string, object>);
					// Add throws on a repeated spot id, which ends parsing before the callback
					// runs.
					resultSpots.Add (convertInfo.id, convertInfo);
				}
			}
		}

		// スポット新着情報
		if( dic.ContainsKey( "new_area_info" ) ) {
			Dictionary<string, object> newAreaInfo = dic[ "new_area_info" ] as Dictionary<string, object>;
			if( newAreaInfo != null ) {
				if( newAreaInfo.ContainsKey( "area_info" ) ) {
					Dictionary<string, object> convertAreaInfo = newAreaInfo[ "area_info" ] as Dictionary<string, object>;
					resultNewAreaInfo = new NewTourAreaInfo ();
					resultNewAreaInfo.setAreaInfoOneByMaster (convertAreaInfo);
				}

				// The spot id falls back to 1 when new_area_info exists but holds no area_info.
				// When new_area_info is absent altogether, it stays 0 and the area stays null.
				resultNewSpotId = (resultNewAreaInfo != null) ? resultNewAreaInfo.spot_id : 1;
			}
		}

		// 終了デリゲートが受け取られているか
		if (onGetSpotDataEnd != null) {
			onGetSpotDataEnd (resultSpots, resultNewSpotId, resultNewAreaInfo);
		}
	}
}
