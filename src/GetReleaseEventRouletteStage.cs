/*
 * GetRouletteStage keeps the callback and posts the user, the selected event and the panel piece
 * to the roulette method. SetRouletteData then builds a RouletteTextData from the reply and passes
 * it on.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Turns the stage roulette of a panel piece (EventTypeNN/getRouletteStageData).
/// </summary>
public class GetReleaseEventRouletteStage : common_Controller
{
	Action<RouletteTextData> onGetEnd;

	public void GetRouletteStage(Action<RouletteTextData> in_end, int in_eventType, int in_panelPieceId)
	{
		onGetEnd = in_end;
		ConnectContainer con = new ConnectContainer();
		// The event type is formatted into the configured method path itself, not into an
		// EventTypeNN/ prefix.
		con.url = serverConfig.home_dir + string.Format(serverConfig.event_getRouletteStageData, in_eventType);
		con.key_value.Add("user_id", UserData.id.ToString());
		// The event id is read from SelectStageData, so the event must already be selected before
		// this call.
		con.key_value.Add("event_id", SelectStageData.event_id.ToString());
		con.key_value.Add("event_panel_piece_id", in_panelPieceId.ToString());
		con.SuccessedCallBack = SetRouletteData;
		getJson(con);
	}

	void SetRouletteData(object i_json)
	{
		RouletteTextData roulette = new RouletteTextData();
		roulette.SetRouletteData(i_json as Dictionary<string, object>);
		onGetEnd(roulette);
	}
}
