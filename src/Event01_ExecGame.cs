/*
 * Builds and sends the finish-game request for event type 01. The request carries the user, event
 * and stage IDs and, when boosters were selected, a comma-joined list of their shop item IDs. It
 * is sent through updData, and OnSendExecGameFinished is the success callback.
 */
using UnityEngine;

// ゲームスコア報告
public class Event01_ExecGame : ExecGameBase
{

	#region メンバ関数
	// ゲーム完了情報の送信
	protected override void SendExecGame()
	{
		ReleaseEventStageInfo eventStageInfo = stageInfo as ReleaseEventStageInfo;
		// 接続
		ConnectContainer condata = new ConnectContainer();
		condata.url = "http://real.game-server.example/1/EventType01/execEvent";
		condata.key_value.Add("user_id", UserData.id.ToString());						// ユーザーid
		condata.key_value.Add("event_id", SelectStageData.event_id.ToString());			// イベントID
		condata.key_value.Add("event_tour_stage_id", eventStageInfo.id.ToString());		// イベントステージID
		// ブースター情報
		if (SelectStageData.eventInfo != null) {
			// The IDs are joined into one string; buyCount both counts them and decides whether a
			// separator is needed.
			string shopItemIds = string.Empty;
			int buyCount = 0;
			foreach(var element in SelectStageData.eventInfo.boosterSelectList)
			{
				// The comma goes before every item but the first; e.g. shop items 5 and 8 give
				// "5,8".
				if(buyCount > 0) { shopItemIds += ","; }
				buyCount++;
				shopItemIds += element.Value.shop_item_id.ToString();
			}

			// The parameter is added only when at least one booster was selected, and the
			// selection is cleared once it is in the request.
			if(buyCount > 0) {
				condata.key_value.Add("buy_shop_item_ids", shopItemIds);		// 購入アイテムID(NULL許可)
				SelectStageData.eventInfo.boosterSelectList.Clear();
			}
		}
		condata.SuccessedCallBack = OnSendExecGameFinished;
		updData(condata);
	}
	#endregion
}
