/*
 * Sends live tour server requests. Each public request method stores its caller's callback in a
 * field, builds a ConnectContainer with the endpoint and form values, and passes it to getJson
 * with a matching handler. The handler reads the JSON reply, updates static data such as BandData,
 * BoosterMstData or UserData, and then invokes the stored callback. Each request has only one
 * callback field, so calling the same request again before the reply arrives replaces the earlier
 * callback.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GetLiveTourInfo : common_Controller
{
	Action<LiveTourBoss> onGetLiveTourSpotBandEnd;
    Action<LiveTourSpotBand> onGetLiveTourInfoEnd;
    Action<Dictionary<int, EventList>> setEventListCallback;
    Action onSendBossChallengeEnd;
    Dictionary<int, LiveTourSpotInfo> listTourSpotInfo;

	public void GetLiveTourSpotBandData(Action<LiveTourBoss> in_onGetLiveTourSpotBandEnd)
	{
		onGetLiveTourSpotBandEnd = in_onGetLiveTourSpotBandEnd;

		ConnectContainer container = new ConnectContainer();
		container.url =  serverConfig.home_dir + "LiveTour/getBandList";
		container.key_value.Add("user_id", UserData.id.ToString());
		container.SuccessedCallBack = SetSpotBand;
		getJson(container);
	}

    public void GetLiveTourEventData(Action<Dictionary<int, EventList>> cb)
    {
        setEventListCallback = cb;
        ConnectContainer container = new ConnectContainer();
        container.url = serverConfig.home_dir + "EventManager/getEventList";
        container.key_value.Add("event_view_type", "1");//ライブツアー用
        container.SuccessedCallBack = SetEventList;
        getJson(container);
    }

    /// <summary>
    /// Builds a dictionary keyed by event_id from the reply list, so a duplicate event_id in the
    /// reply makes Dictionary.Add throw.
    /// </summary>
    public void SetEventList(object i_json)
    {
        List<object> eventTypeList = i_json as List<object>;
        Dictionary<int, EventList> listEvent = new Dictionary<int, EventList>();
        for (int i = 0; i < eventTypeList.Count; i++)
        {
            var eventObj = new EventList(eventTypeList[i] as Dictionary<string, object>);
            listEvent.Add(eventObj.event_id, eventObj);
        }

        if(setEventListCallback != null)
        {
            setEventListCallback(listEvent);
        }
    }

    public void GetLiveTourInfoData(Action<LiveTourSpotBand> in_onGetLiveTourInfoEnd, int in_spotId, bool in_isBoss)
    {
        onGetLiveTourInfoEnd = in_onGetLiveTourInfoEnd;

        ConnectContainer container = new ConnectContainer();
        container.url =  serverConfig.home_dir + "LiveTour/getStageList";
        container.key_value.Add("user_id", UserData.id.ToString());
        container.key_value.Add("tour_spot_id", in_spotId.ToString());
        // The boss flag is added only for boss spots. For other spots the key is left out
        // entirely.
        if(in_isBoss)
        {
            container.key_value.Add("boss_flg", 1);
        }
        container.SuccessedCallBack = SetLiveTourInfo;
        getJson(container);
    }

    public void SendBossChallenge(Action in_onSendBossChallengeEnd, int in_isSelect = 0)
    {
        onSendBossChallengeEnd = in_onSendBossChallengeEnd;

        ConnectContainer container = new ConnectContainer();
        container.url = serverConfig.home_dir + "LiveTour/selectBossChallenge";
        container.key_value.Add("user_id", UserData.id.ToString());
        // in_isSelect defaults to 0 and is sent as text in select_flg.
        container.key_value.Add("select_flg", in_isSelect.ToString());
        container.SuccessedCallBack = SendChallengeUpdate;
        getJson(container);
    }

    public void SendChallengeUpdate(object i_json)
    {
        var data = i_json as Dictionary<string, object>;
        // An empty reply or one that is not a dictionary returns without calling back, so the
        // caller is not notified.
        if(data == null || data.Count <= 0)
        {
            return;
        }

        if(onSendBossChallengeEnd != null)
        {
            onSendBossChallengeEnd();
        }
    }

    public void SetSpotBand(object i_json)
    {
        var data = i_json as Dictionary<string, object>;
        if(data == null || data.Count <= 0)
        {
			return;
        }

		// The best condition and spot list data are stored in BandData before the callback runs,
		// so code such as BestConditionViewer can read BandData.bestConditionAttributeId
		// afterwards.
		BandData.SetBestConditionData(data);
        BandData.set_BandSpotListInfo(data);
		LiveTourBoss liveTourBoss = new LiveTourBoss (data);
		
        if(onGetLiveTourSpotBandEnd != null)
        {
			onGetLiveTourSpotBandEnd(liveTourBoss);
        }
    }

	public void SetLiveTourInfo(object i_json)
    {
        var data = i_json as Dictionary<string, object>;
        if(data == null || data.Count <= 0)
        {
			return;
        }

		LiveTourSpotBand liveTourSpotBand = new LiveTourSpotBand (data);
        BoosterMstData.SetUpdateUserBooster(data);
        BoosterMstData.SetBoosterItemUserData(data);
        // last_play_truckno is taken from last_truck_number only while it is still 0, so a value
        // that is already set is kept.
        if(UserData.last_play_truckno == 0)
        {
            UserData.last_play_truckno = Utility.changeIntItem(data, "last_truck_number");
        }

        if(onGetLiveTourInfoEnd!=null)
        {
			onGetLiveTourInfoEnd(liveTourSpotBand);
        }
    }

}
