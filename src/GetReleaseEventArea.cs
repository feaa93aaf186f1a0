/*
 * GetArea keeps the callback and posts the user and event ids to the event type's area list
 * method. On success SetAreaData hands the "area_list" rows to that callback, and a second call
 * before the reply replaces it.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Reads the areas of an event type (EventTypeNN/getAreaList): the list of "area_list".
/// </summary>
public class GetReleaseEventArea : common_Controller
{
	Action<List<object>> onGetAreaEnd;

	public void GetArea(Action<List<object>> in_end, int in_eventId, int in_eventType)
	{
		onGetAreaEnd = in_end;
		ConnectContainer con = new ConnectContainer();
		// D2 pads the type to two digits, so type 3 gives "EventType03/".
		con.url = serverConfig.home_dir + string.Format("EventType{0:D2}/", in_eventType) + serverConfig.event_getAreaList;
		con.key_value.Add("user_id", UserData.id.ToString());
		con.key_value.Add("event_id", in_eventId.ToString());
		con.SuccessedCallBack = SetAreaData;
		getJson(con);
	}

	void SetAreaData(object i_json)
	{
		List<object> areaList;
		Utility.CheckAndGetListData(i_json as Dictionary<string, object>, "area_list", out areaList);
		// A null list is passed on as an empty one, so the callback never receives null.
		onGetAreaEnd(areaList ?? new List<object>());
	}
}
