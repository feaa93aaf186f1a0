using System;
using System.Collections.Generic;

/// <summary>
/// The song and challenge roulette of a map event's stage: EventTypeNN/getStageRoulette turns it
/// (the rows and the ones the server chose), EventTypeNN/stopStageRoulette tells the server it has
/// stopped on the song chosen.
/// </summary>
public class GetReleaseEventRouletteStageNew : common_Controller
{
	Action<RouletteTextData> onGetEnd;
	Action onStopEnd;

	public void GetRouletteStage(Action<RouletteTextData> in_end, int in_eventType, int in_stageId)
	{
		onGetEnd = in_end;
		ConnectContainer con = RouletteContainer(serverConfig.event_getStageRoulette, in_eventType, SelectStageData.event_id, in_stageId);
		con.SuccessedCallBack = SetRouletteData;
		getJson(con);
	}

	void SetRouletteData(object i_json)
	{
		RouletteTextData roulette = new RouletteTextData();
		roulette.SetRouletteData(i_json as Dictionary<string, object>);
		onGetEnd(roulette);
	}

	public void StopRoulette(Action in_end, int in_eventId, int in_eventType, int in_rouletteStageId, int in_stageId)
	{
		onStopEnd = in_end;
		ConnectContainer con = RouletteContainer(serverConfig.event_stopStageRoulette, in_eventType, in_eventId, in_stageId);
		con.key_value.Add("event_roulette_stage_id", in_rouletteStageId.ToString());
		con.SuccessedCallBack = i_json => onStopEnd();
		updData(con);
	}

	static ConnectContainer RouletteContainer(string in_method, int in_eventType, int in_eventId, int in_stageId)
	{
		ConnectContainer con = new ConnectContainer();
		con.url = serverConfig.home_dir + string.Format("EventType{0:D2}/", in_eventType) + in_method;
		con.key_value.Add("user_id", UserData.id.ToString());
		con.key_value.Add("event_id", in_eventId.ToString());
		con.key_value.Add("event_tour_stage_id", in_stageId.ToString());
		return con;
	}
}
