/*
 * Fills t_bannerParent with EventBannerButton prefabs: one per event banner, plus, in the
 * dictionary overload, one per tour area after the banners. Each button gets the caller's
 * selection callback. The list overload keeps its list and callback in fields and builds through
 * CreateEventBanner. The dictionary overload builds straight from its arguments and stores
 * nothing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TourEventAreaSelect : common_Controller {

	private List<KeyValuePair<int, EventBannerInfo>> eventBannerList;
	private Action<EventBannerInfo> callbackBanner;
	private Action<AreaInfo> callbackArea;
	public Transform t_bannerParent;

	public void SetActive(List<KeyValuePair<int, EventBannerInfo>> eventBannerList, Action<EventBannerInfo> callbackBanner)
	{
		this.eventBannerList = eventBannerList;
		this.callbackBanner = callbackBanner;
		CreateEventBanner();
	}

	public void SetActive(Dictionary<int, AreaInfo> tourEventList, Dictionary<int, EventBannerInfo> eventBannerList, Action<AreaInfo> callbackArea, Action<EventBannerInfo> callbackBanner)
	{
		int banner_idx = 0;
		foreach(KeyValuePair<int, EventBannerInfo> kvp_banner in eventBannerList)
		{
			GameObject bannerObj = InstantiateObjects("Prefabs/2_TourEventItem/", "EventBannerButton", t_bannerParent.gameObject);
			CreateEventBannerButton bannerButton = bannerObj.GetComponent<CreateEventBannerButton>();
			// Banner buttons are numbered 0, 1, 2… in dictionary enumeration order and get true as
			// the banner flag.
			bannerButton.SetActive(banner_idx, true, kvp_banner.Value, callbackBanner);
			banner_idx++;
		}
		// Area buttons are numbered from 10000 with the flag false, so with three banners and two
		// areas the indices are 0, 1, 2, 10000, 10001; they stay apart unless there are 10000 or
		// more banners.
		int area_idx = 10000;
		foreach(KeyValuePair<int, AreaInfo> kvp_area in tourEventList)
		{
			GameObject areaObj = InstantiateObjects("Prefabs/2_TourEventItem/", "EventBannerButton", t_bannerParent.gameObject);
			CreateEventBannerButton areaButton = areaObj.GetComponent<CreateEventBannerButton>();
			areaButton.SetActive(area_idx, false, kvp_area.Value, callbackArea);
			area_idx++;
		}
	}

	private void CreateEventBanner()
	{
		// Uses the list position as the button index, so banners appear in the list's order, not
		// keyed by their int keys.
		for(int i = 0; i < eventBannerList.Count; i++)
		{
			EventBannerInfo banner = eventBannerList[i].Value;
			GameObject bannerObj = InstantiateObjects("Prefabs/2_TourEventItem/", "EventBannerButton", t_bannerParent.gameObject);
			CreateEventBannerButton bannerButton = bannerObj.GetComponent<CreateEventBannerButton>();
			bannerButton.SetActive(i, true, banner, callbackBanner);
		}
	}

	private void OnPushTourButton()
	{
		// Switches the shared scene controller to the TOUR panel.
		scene_Controller sceneCon = ObjectManager.Instance.sceneCon;
		sceneCon.setPanelMove(scene_Controller.ACTIVE_PANEL.TOUR);
	}
}
