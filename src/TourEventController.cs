using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The tour event panel: setActive gets the mini-event areas and the event banners and shows them on
/// its area select; a chosen area opens the free music event, a chosen banner the release event's
/// screen. Its event pages (as the free music event) come back to it with their back button.
/// </summary>
public class TourEventController : common_Controller
{
	const string PATH_TOUR_EVENT = "Prefabs/2_TourEventItem/";

	public TourEventAreaSelect areaSelect;

	Dictionary<int, AreaInfo> eventAreaList;

	public void setActive()
	{
		GameObject getTour = new GameObject("00_DatTour");
		getTour.transform.parent = transform;
		getTour.AddComponent<Scene_Controller_GetTour>().getTourMasterData(2, getEventBanner);
	}

	void getEventBanner(Dictionary<int, AreaInfo> in_eventAreaList)
	{
		eventAreaList = in_eventAreaList;
		ConnectContainer con = new ConnectContainer();
		con.url = serverConfig.home_dir + serverConfig.event_getEventBanner;
		con.key_value.Add("user_id", UserData.id.ToString());
		con.SuccessedCallBack = setEventBanner;
		getJson(con);
	}

	// the banners of the events not ended, by banner id
	void setEventBanner(object i_json)
	{
		Dictionary<int, EventBannerInfo> bannerList = new Dictionary<int, EventBannerInfo>();
		foreach (object data in i_json as List<object>)
		{
			EventBannerInfo banner = new EventBannerInfo(data as Dictionary<string, object>);
			if (!banner.IsEventEnd()) bannerList[banner.event_banner_id] = banner;
		}
		areaSelect.SetActive(eventAreaList, bannerList, OpenFreeMusicEvent, OpenReleaseEvent);
	}

	void OpenFreeMusicEvent(AreaInfo in_area)
	{
		InstantiateObjects(PATH_TOUR_EVENT, "FreeMusicEvent", gameObject).GetComponent<FreeMusicEventController>().SetActive(in_area, null, null, ObjectManager.Instance.sceneCon.onPushPanelFriend);
	}

	void OpenReleaseEvent(EventBannerInfo in_banner)
	{
		InstantiateObjects(PATH_TOUR_EVENT, "ReleaseEvent", gameObject).GetComponent<ReleaseEventController>().SetActive(in_banner);
	}

	/// <summary>
	/// An event page goes back (in_isReload: after a change that the panel must read again): the
	/// page slides out and ends.
	/// </summary>
	public void OnPushBackButtonPanel(GameObject in_panel, bool in_isReload)
	{
		onMoveItems_EndMove(null, in_panel);
		in_panel.GetComponent<common_Controller>().endFlg = true;
	}
}
