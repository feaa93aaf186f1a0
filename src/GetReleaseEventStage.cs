/*
 * GetStage keeps the callback and the area id, then posts the user and area to the event type's
 * stage list method, with an optional failure callback. SetStageData returns the area id together
 * with the "stage_list" rows.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Reads the stages of an event type's area (EventTypeNN/getStageList): the list of "stage_list".
/// </summary>
public class GetReleaseEventStage : common_Controller
{
	Action<int, List<object>> onGetStageEnd;
	/// <summary>
	/// Kept until the reply so the callback learns which area the list belongs to. A second call
	/// before the reply overwrites it.
	/// </summary>
	int areaId;

	public void GetStage(Action<int, List<object>> in_end, int in_eventType, int in_areaId, Action<object> in_onMissed = null)
	{
		onGetStageEnd = in_end;
		areaId = in_areaId;
		ConnectContainer con = new ConnectContainer();
		con.url = serverConfig.home_dir + string.Format("EventType{0:D2}/", in_eventType) + serverConfig.event_getStageList;
		con.key_value.Add("user_id", UserData.id.ToString());
		con.key_value.Add("event_area_id", in_areaId.ToString());
		con.SuccessedCallBack = SetStageData;
		con.MissedCallBack = in_onMissed;
		getJson(con);
	}

	void SetStageData(object i_json)
	{
		List<object> stageList;
		Utility.CheckAndGetListData(i_json as Dictionary<string, object>, "stage_list", out stageList);
		// A null list becomes an empty one, so the callback always gets a list.
		onGetStageEnd(areaId, stageList ?? new List<object>());
	}
}
