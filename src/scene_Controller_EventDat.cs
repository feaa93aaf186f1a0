using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The old weekend and weekday events from the server (event/getEventData): kept in weekend and
/// daily (null when none is on), then the caller is told ("StartEvent").
/// </summary>
public class scene_Controller_EventDat : common_Controller
{
	public static EventInfo_Weekend weekend;
	public static EventInfo_Daily daily;

	GameObject called_obj;

	public void getEventData(GameObject in_obj)
	{
		called_obj = in_obj;
		ConnectContainer con = new ConnectContainer();
		con.url = serverConfig.home_dir + serverConfig.getEventData;
		con.key_value.Add("user_id", UserData.id.ToString());
		getJson(con);
	}

	public override void setJsonData(object i_json)
	{
		Dictionary<string, object> data = i_json as Dictionary<string, object>;
		Dictionary<string, object> ev;
		weekend = Utility.CheckAndGetDictinaryData(data, "weekend", out ev) ? new EventInfo_Weekend(ev) : null;
		daily = Utility.CheckAndGetDictinaryData(data, "daily", out ev) ? new EventInfo_Daily(ev) : null;
		called_obj.SendMessage("StartEvent");
	}
}
