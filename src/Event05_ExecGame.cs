/*
 * Sends the execute request for an event-05 stage. The request carries the user, event and stage
 * ids and goes to the roulette endpoint or the normal one. Success and failure are routed to the
 * base class callbacks through updData.
 */
using System;

/// <summary>
/// フロア_ゲームフロー
/// </summary>
public class Event05_ExecGame : ExecGameBase {

	//-------------------------------------------------------------------------
	// メンバ関数
	//-------------------------------------------------------------------------
	/// <summary>
	/// ゲームフロー送信
	/// </summary>
	protected override void SendExecGame() {

		// stageInfo must be a ReleaseEventStageInfo; otherwise this cast yields null and reading
		// its id below throws.
		ReleaseEventStageInfo releaseStageInfo = stageInfo as ReleaseEventStageInfo;

		ConnectContainer con = new ConnectContainer ();

		// connect_dataに一般的な情報を詰める
		con.key_value.Add("user_id",UserData.id.ToString());
		con.key_value.Add("event_id",SelectStageData.event_id.ToString());
		con.key_value.Add("event_tour_stage_id",releaseStageInfo.id.ToString());

		// Any stage_mode that contains "roulette" anywhere takes this branch and also sends the
		// roulette stage id.
		if (SelectStageData.stage_mode.Contains ("roulette")) {
			// ルーレットステージ
			con.key_value.Add ("event_roulette_stage_id", SelectStageData.rouletteStageId);
			
			con.url = "http://api.game.example/1/EventType05/execEventRoulette";
		} else {

			con.url = "http://api.game.example/1/EventType05/execEvent";
		}
		
		// Both callbacks are set before updData so that whichever outcome arrives is handled.
		con.SuccessedCallBack = OnSendExecGameFinished;
		con.MissedCallBack = MissedExecEvent;
		updData (con);
	}
};
