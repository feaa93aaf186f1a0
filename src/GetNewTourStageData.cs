/*
 * Fetches the stages of one tour area and returns them nested inside their spot, together with the
 * area id. setJsonData builds the spot from "spot_info" and adds the single area from "area_info"
 * to that spot's areaList. It then files each "stage_list" entry under its area and marks the
 * area's boss stage as the last one.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GetNewTourStageData : common_Controller
{
	#region Private Member

	private Action<NewTourSpotInfo, int> onGetStageDataEnd;

	#endregion

	#region Main Function

	/// <summary>
	/// ステージの取得
	/// </summary>
	/// <param name="in_onGetStageDataEnd"></param>
	/// <param name="in_areaId"></param>
	public void GetStageData (Action<NewTourSpotInfo, int> in_onGetStageDataEnd, int in_areaId) {
		
		// 終了時のデリゲートを保持
		onGetStageDataEnd = in_onGetStageDataEnd;
		
		// パラメータの作成
		ConnectContainer ConCon = new ConnectContainer ();
		ConCon.url = Def.URL_TOUR_NEW_GET_STAGE_LIST;
		ConCon.key_value.Add ("user_id", UserData.id.ToString ());
		ConCon.key_value.Add ("tour_area_id", in_areaId.ToString ());
		getJson (ConCon);
	}

	#endregion


	#region Common_Function

	public override void setJsonData (object i_json)
	{
		// 返り値格納領域
		NewTourSpotInfo resultSpotInfo = null;
		// Stays 0 when area_info is missing or is not an object.
		int resultAreaId = 0;

		Dictionary<string, object> dic = i_json as Dictionary<string, object>;
		if( dic == null ) {
			return;
		}

		// スポット情報
		if( dic.ContainsKey( "spot_info" ) ) {
			Dictionary<string, object> spotInfoList = dic[ "spot_info" ] as Dictionary<string, object>;
			resultSpotInfo = new NewTourSpotInfo( spotInfoList );
		}

		// エリアの情報
		if( dic.ContainsKey( "area_info" ) && resultSpotInfo != null ) {
			Dictionary<string, object> areaInfoObj = dic[ "area_info" ] as Dictionary<string, object>;
			if (areaInfoObj != null) {

				NewTourAreaInfo convertInfo = new NewTourAreaInfo ();
				convertInfo.setAreaInfoOneByMaster (areaInfoObj);
			
				// スポット情報に投入
				resultSpotInfo.areaList.Add (convertInfo.id, convertInfo);
				// エリアＩＤを取得
				resultAreaId = convertInfo.id;
			}
		}

		// ステージ情報
		if( dic.ContainsKey( "stage_list" ) && resultSpotInfo != null ) {
			Dictionary<string, object> stageInfoObj = dic[ "stage_list" ] as Dictionary<string, object>;
			if (stageInfoObj != null) {
				foreach (KeyValuePair<string, object> stageInfo in stageInfoObj) {
					TourStageInfo convertInfo = new TourStageInfo (stageInfo.Value as Dictionary<string, object>);

					// スポット情報を取得
				
					if( resultSpotInfo.areaList.ContainsKey( convertInfo.area_id ) ) {
					
						// 最終ステージかどうか
						if( resultSpotInfo.areaList[convertInfo.area_id].boss_stage_id == convertInfo.id ) {
							convertInfo.isAreaLastStage = true;
						}
						// スポットＩＤを取得
						convertInfo.spot_id = resultSpotInfo.id;
						// ステージ情報に投入
						resultSpotInfo.areaList[convertInfo.area_id].addStage( convertInfo );
					}
				
				}
			}
		}

		// 終了デリゲートが受け取られているか
		if (onGetStageDataEnd != null) {
			onGetStageDataEnd (resultSpotInfo, resultAreaId);
		}
	}
	#endregion
}
