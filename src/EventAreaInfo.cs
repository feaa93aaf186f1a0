using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An area of an event type (EventTypeNN/getAreaList): its name, whether it is open and cleared,
/// how it opens (open_type 1 in the chain of areas, 2 the extra area opened by clearing the
/// others), how its stages are played (area_mode) and its episode; its stages once read.
/// </summary>
public class EventAreaInfo
{
	public int event_area_id;
	public string area_name = string.Empty;
	public int open_type;
	public bool isOpen;
	public bool isClear;
	public string area_mode = string.Empty;
	public Episode areaEpisode;

	public Dictionary<int, ReleaseEventStageInfo> eventStageList = new Dictionary<int, ReleaseEventStageInfo>();
	public bool isGetStageData;

	public EventAreaInfo()
	{
	}

	public EventAreaInfo(int in_eventAreaId)
	{
		event_area_id = in_eventAreaId;
	}

	public EventAreaInfo(Dictionary<string, object> in_data)
	{
		SetInfo(in_data);
	}

	/// <summary>
	/// The stages of EventTypeNN/getStageList, in their order.
	/// </summary>
	public void SetStageList(List<object> in_stageList, EventTypeInfo.EVENT_TYPE in_eventType)
	{
		eventStageList = new Dictionary<int, ReleaseEventStageInfo>();
		foreach (object stage in in_stageList)
		{
			ReleaseEventStageInfo stageInfo = new ReleaseEventStageInfo();
			stageInfo.setStageOne(stage as Dictionary<string, object>);
			stageInfo.event_type = in_eventType;
			eventStageList[stageInfo.id] = stageInfo;
		}
		isGetStageData = true;
	}

	// ---------------------------------------------------------------
	// Release events 06-08: an area read by its own class (Event08_AreaInfo), its clear score and
	// the effects shown once when it opens and when it is cleared
	// ---------------------------------------------------------------

	/// <summary>
	/// open_type of an area shown nowhere until it is reached (1 is an area of the chain, 2 the extra area).
	/// </summary>
	public enum AreaOpenType
	{
		HIDDEN = 3,
	}

	/// <summary>
	/// What the area has reached: each state's effect is shown once.
	/// </summary>
	public enum AreaState
	{
		NONE = 0,
		OPEN = 1,
		CLEAR = 2,
	}

	const string PLAY_AREA_EFFECT_KEY = "PlayAreaEffect_";

	/// <summary>
	/// The points that clear the area.
	/// </summary>
	public int clear_score;

	protected virtual void Init()
	{
		eventStageList = new Dictionary<int, ReleaseEventStageInfo>();
		isGetStageData = false;
	}

	public virtual void SetInfo(Dictionary<string, object> in_data)
	{
		Init();
		event_area_id = Utility.changeIntItem(in_data, "event_area_id");
		area_name = Utility.changeStringItem(in_data, "area_name");
		open_type = Utility.changeIntItem(in_data, "open_type");
		isOpen = Utility.changeIntItem(in_data, "open_flg") == 1;
		isClear = Utility.changeIntItem(in_data, "clear_flg") == 1;
		area_mode = Utility.changeStringItem(in_data, "area_mode");
		clear_score = Utility.changeIntItem(in_data, "clear_score");
		release_point = Utility.changeIntItem(in_data, "release_point");
		Dictionary<string, object> episode;
		if (Utility.CheckAndGetDictinaryData(in_data, "episode", out episode))
		{
			areaEpisode = new Episode(episode);
		}
	}

	/// <summary>
	/// The stages the area's data holds, by key.
	/// </summary>
	protected void SetEventStageList(Dictionary<string, object> in_stages)
	{
		foreach (object stage in in_stages.Values)
		{
			ReleaseEventStageInfo stageInfo = new ReleaseEventStageInfo();
			stageInfo.setStageOne(stage as Dictionary<string, object>);
			eventStageList[stageInfo.id] = stageInfo;
		}
		isGetStageData = true;
	}

	AreaState GetAreaState()
	{
		return isClear ? AreaState.CLEAR : (isOpen ? AreaState.OPEN : AreaState.NONE);
	}

	/// <summary>
	/// The area has reached in_state and that state's effect has not been shown on this device.
	/// </summary>
	public bool IsPlayAreaEffect(AreaState in_state)
	{
		return GetAreaState() >= in_state && PlayerPrefs.GetInt(PLAY_AREA_EFFECT_KEY + event_area_id, 0) < (int)in_state;
	}

	/// <summary>
	/// The effect of the state the area has reached has been shown.
	/// </summary>
	public void SetPlayAreaEffectFinish()
	{
		PlayerPrefs.SetInt(PLAY_AREA_EFFECT_KEY + event_area_id, (int)GetAreaState());
		PlayerPrefs.Save();
	}

	/// <summary>
	/// The event points that open the area ("release_point").
	/// </summary>
	public int release_point;
}
