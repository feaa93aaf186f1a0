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
		event_area_id = Utility.changeIntItem(in_data, "event_area_id");
		area_name = Utility.changeStringItem(in_data, "area_name");
		open_type = Utility.changeIntItem(in_data, "open_type");
		isOpen = Utility.changeIntItem(in_data, "open_flg") == 1;
		isClear = Utility.changeIntItem(in_data, "clear_flg") == 1;
		area_mode = Utility.changeStringItem(in_data, "area_mode");
		release_point = Utility.changeIntItem(in_data, "release_point");
		Dictionary<string, object> episode;
		if (Utility.CheckAndGetDictinaryData(in_data, "episode", out episode))
		{
			areaEpisode = new Episode(episode);
		}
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

	/// <summary>
	/// The event points that open the area ("release_point").
	/// </summary>
	public int release_point;

	/// <summary>
	/// The states of an area whose effect is shown once (its opening).
	/// </summary>
	public enum AreaState
	{
		OPEN = 1,
	}

	/// <summary>
	/// The area is in the state in_state and the user has not seen its effect yet.
	/// </summary>
	public bool IsPlayAreaEffect(AreaState in_state)
	{
		return isOpen && PlayerPrefs.GetInt(AreaEffectKey(), 0) < (int)in_state;
	}

	/// <summary>
	/// The effect of the area's state has been seen (kept on the device).
	/// </summary>
	public void SetPlayAreaEffectFinish()
	{
		PlayerPrefs.SetInt(AreaEffectKey(), (int)AreaState.OPEN);
		PlayerPrefs.Save();
	}

	string AreaEffectKey()
	{
		return "EventAreaEffect_" + event_area_id;
	}
}
