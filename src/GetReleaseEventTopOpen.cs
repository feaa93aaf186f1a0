using System;
using System.Collections.Generic;

/// <summary>
/// Reads a release event as its top page shows it (EventManager/topOpen): the event, each of its
/// types with the user's state in it, its gachas and the user's event items. Read again with
/// in_isUpdate, the event read before takes the new values.
/// </summary>
public class GetReleaseEventTopOpen : common_Controller
{
	Action<EventInfo> onGetEnd;
	EventInfo eventInfo;
	bool isUpdate;

	public void GetEventTopOpen(EventBannerInfo in_eventBannerInfo, Action<EventInfo> in_end, bool in_isUpdate)
	{
		onGetEnd = in_end;
		isUpdate = in_isUpdate && eventInfo != null;
		ConnectContainer con = new ConnectContainer();
		con.url = serverConfig.home_dir + serverConfig.event_topOpen;
		con.key_value.Add("user_id", UserData.id.ToString());
		con.key_value.Add("event_id", in_eventBannerInfo.event_id.ToString());
		con.SuccessedCallBack = SetTopOpenData;
		getJson(con);
	}

	void SetTopOpenData(object i_json)
	{
		if (!isUpdate)
		{
			eventInfo = new EventInfo();
		}
		eventInfo.SetTopOpenData(i_json as Dictionary<string, object>, isUpdate);
		onGetEnd(eventInfo);
	}
}
