/*
 * Builds the start-game request for this event type. It adds the user and event ids, then an
 * endpoint and stage fields chosen by stage type and area mode, plus any selected boosters. It
 * sends the request through updData with OnSendExecGameFinished as the success callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class Event06_ExecGame : ExecGameBase {

	protected override void SendExecGame() {
		ReleaseEventStageInfo stage = stageInfo as ReleaseEventStageInfo;
		
		ConnectContainer connectContainer = new ConnectContainer();
		connectContainer.key_value.Add("user_id", UserData.id.ToString());
		connectContainer.key_value.Add("event_id", SelectStageData.event_id.ToString());

		if(stage.stage_type == StageInfoBase.STAGE_TYPE.EVENT_SP_CHALLENGE) {
			connectContainer.url = "http://game-api.example/1/EventType06/execEventExtraSp";
			connectContainer.key_value.Add("challenge_id", SelectStageData.challenge_id.ToString());
		} else {
			connectContainer.key_value.Add("event_tour_stage_id", stage.id.ToString());

			// Any area_mode other than floor or sp_challenge leaves the url unset.
			switch (SelectStageData.area_mode) {
				case "floor":
					connectContainer.url = "http://game-api.example/1/EventType06/execEvent";
					break;
				case "sp_challenge":
					connectContainer.url = "http://game-api.example/1/EventType06/execEventExtra";
					connectContainer.key_value.Add("challenge_id", SelectStageData.challenge_id.ToString());
					break;
			}
		}
		
		if(SelectStageData.eventInfo != null) {
			string shopItemIds = string.Empty;
			int boosterCount = 0;
			
			// Joins the selected shop item ids with commas; for example, ids 12 and 40 give 12,40.
			// The clear below means each selection is sent only once.
			foreach( KeyValuePair<int, EventBoosterShopInfo> boosterInfo in SelectStageData.eventInfo.boosterSelectList ) {
				if( boosterCount > 0 ) {
					shopItemIds += ",";
				}
				boosterCount++;
				shopItemIds += boosterInfo.Value.shop_item_id;
			}
			
			if( boosterCount > 0 ) {
				connectContainer.key_value.Add("buy_shop_item_ids", shopItemIds);
				// 使用済みのブースターリストをクリアする
				SelectStageData.eventInfo.boosterSelectList.Clear();
			}
		}
		
		connectContainer.SuccessedCallBack = OnSendExecGameFinished;
		updData(connectContainer);
	}
}
