/*
 * Posts a tour play's score, max combo, judgement counts and clear flag, with the user, stage and
 * band ids, to the server. The object keeps the action until the answer comes, then hands it a new
 * ResultInfo and destroys itself.
 */
using System;
using UnityEngine;

/// <summary>
/// Sends a tour play's result (tour/resultTour) and hands the server's answer to the given action.
/// </summary>
public class ResultSendResultInfo : common_Controller
{
	Action<ResultInfo> callback;

	public void sendResult(OtoStageResult in_result, int in_score, TourStageInfo in_stage, BandInfo in_band, Action<ResultInfo> in_callback)
	{
		callback = in_callback;
		ConnectContainer con = new ConnectContainer();
		con.url = serverConfig.home_dir + serverConfig.tor_resultGame;
		con.key_value.Add("user_id", UserData.id.ToString());
		con.key_value.Add("tour_stage_id", in_stage.id.ToString());
		con.key_value.Add("band_id", in_band.id.ToString());
		con.key_value.Add("score", in_score.ToString());
		con.key_value.Add("max_combo", in_result.NumMaxCombo.ToString());
		con.key_value.Add("great", in_result.NumGreatPerformance.ToString());
		con.key_value.Add("good", in_result.NumGoodPerformance.ToString());
		con.key_value.Add("bad", in_result.NumBadPerformance.ToString());
		con.key_value.Add("miss", in_result.NumMissed.ToString());
		// The clear flag is sent as "1" or "0", not as a bool's text.
		con.key_value.Add("clear_flg", in_result.StageCleared ? "1" : "0");
		updData(con);
	}

	public override void successUpdate(object i_json)
	{
		callback(new ResultInfo());
		// The object is destroyed after the callback runs, so each send needs its own object.
		Destroy(gameObject);
	}
}
