using System;
using System.Collections.Generic;

/// <summary>
/// One type of a release event (high score, point, boss appear …) as EventManager/topOpen gives
/// it: its areas (the area list is read when a page needs it), the user's rank and score in it,
/// its ranking and point rewards, and the user's state kept by the type (UserEventInfo).
/// </summary>
public class EventTypeInfo
{
	public enum EVENT_TYPE
	{
		EventHighScore = 1,
		// the point event: its stages rank their players by the music played
		EventMusic = 2,
		BOSS_APPEAR = 3,
		PANEL_MISSION = 5,
		// the season event with a boss gauge (Event07)
		SEASON_BOSS = 7,
	}

	public EVENT_TYPE event_type;
	public List<int> event_area_ids = new List<int>();
	public Dictionary<int, EventAreaInfo> areaList = new Dictionary<int, EventAreaInfo>();
	public bool isGetAreaData;
	public int event_mode_id;
	public string close_date = string.Empty;

	public int user_rank;
	public int user_score;

	public List<EventRewardInfo> rankingRewardList = new List<EventRewardInfo>();
	public List<EventRewardInfo> pointRewardList = new List<EventRewardInfo>();

	public UserEventInfo userEventInfo;

	public EventTypeInfo(Dictionary<string, object> in_data)
	{
		SetInfo(in_data);
	}

	/// <summary>
	/// With in_isUpdate only the user's values are taken: the areas and stages read stay.
	/// </summary>
	public void SetInfo(Dictionary<string, object> in_data, bool in_isUpdate = false)
	{
		event_type = (EVENT_TYPE)Utility.changeIntItem(in_data, "event_type");
		close_date = Utility.changeStringItem(in_data, "close_date");
		user_rank = Utility.changeIntItem(in_data, "user_rank");
		user_score = Utility.changeIntItem(in_data, "user_score");
		rankingRewardList = GetRewardList(in_data, "ranking_reward_list");
		pointRewardList = GetRewardList(in_data, "point_reward_list");
		pointRewardList.Sort((a, b) => a.baseNum - b.baseNum);

		Dictionary<string, object> user;
		Utility.CheckAndGetDictinaryData(in_data, "user_event_info", out user);
		if (in_isUpdate && userEventInfo != null)
		{
			userEventInfo.SetInfo(user ?? new Dictionary<string, object>(), true);
			return;
		}
		userEventInfo = CreateUserEventInfo(user ?? new Dictionary<string, object>());

		event_mode_id = Utility.changeIntItem(in_data, "event_mode_id");
		event_area_ids = new List<int>();
		areaList = new Dictionary<int, EventAreaInfo>();
		List<object> areaIds;
		if (Utility.CheckAndGetListData(in_data, "event_area_ids", out areaIds))
		{
			foreach (object areaId in areaIds)
			{
				int id = Utility.changeIntItem(areaId);
				event_area_ids.Add(id);
				areaList[id] = new EventAreaInfo(id);
			}
		}
	}

	/// <summary>
	/// The user's state in the type: its own class where the type keeps more than the common one.
	/// </summary>
	UserEventInfo CreateUserEventInfo(Dictionary<string, object> in_data)
	{
		switch (event_type)
		{
		case EVENT_TYPE.BOSS_APPEAR:
			return new Event03_UserInfo(in_data);
		case EVENT_TYPE.PANEL_MISSION:
			return new Event05_UserInfo(in_data);
		case EVENT_TYPE.SEASON_BOSS:
			return new Event07_UserInfo(in_data);
		case (EVENT_TYPE)9:
			return new Event09_UserInfo(in_data);
		case (EVENT_TYPE)10:
			return new Event10_UserInfo(in_data);
		default:
			return new UserEventInfo(in_data);
		}
	}

	static List<EventRewardInfo> GetRewardList(Dictionary<string, object> in_data, string in_key)
	{
		List<EventRewardInfo> rewards = new List<EventRewardInfo>();
		List<object> list;
		if (Utility.CheckAndGetListData(in_data, in_key, out list))
		{
			foreach (object reward in list)
			{
				rewards.Add(new EventRewardInfo(reward as Dictionary<string, object>));
			}
		}
		return rewards;
	}

	/// <summary>
	/// The areas of EventTypeNN/getAreaList, in their order.
	/// </summary>
	public void SetAreaList(List<object> in_areaList)
	{
		event_area_ids = new List<int>();
		areaList = new Dictionary<int, EventAreaInfo>();
		foreach (object area in in_areaList)
		{
			EventAreaInfo areaInfo = new EventAreaInfo(area as Dictionary<string, object>);
			event_area_ids.Add(areaInfo.event_area_id);
			areaList[areaInfo.event_area_id] = areaInfo;
		}
		isGetAreaData = true;
	}

	/// <summary>
	/// The first point reward the user's score has not reached yet, or null when all are reached.
	/// </summary>
	public EventRewardInfo getNextPointGift()
	{
		foreach (EventRewardInfo reward in pointRewardList)
		{
			if (reward.baseNum > user_score) return reward;
		}
		return null;
	}

	/// <summary>
	/// The points still needed for the next point reward.
	/// </summary>
	public int next_reward_point
	{
		get
		{
			EventRewardInfo reward = getNextPointGift();
			return reward != null ? reward.baseNum - user_score : 0;
		}
	}

	/// <summary>
	/// The areas' ids in their order.
	/// </summary>
	public List<int> getOrderAreaIds
	{
		get { return event_area_ids; }
	}

	/// <summary>
	/// The points still needed to open the area in_areaId (0: the next area of the chain still
	/// closed); 0 when it is open or every area is.
	/// </summary>
	public int GetNextAreaReleasePoint(int in_areaId)
	{
		foreach (int areaId in event_area_ids)
		{
			EventAreaInfo area = areaList[areaId];
			bool isTarget = in_areaId == 0 ? !area.isOpen && area.open_type != 2 : areaId == in_areaId;
			if (isTarget) return area.isOpen ? 0 : Math.Max(area.release_point - user_score, 0);
		}
		return 0;
	}

	/// <summary>
	/// The user's score has changed: next_reward_point is counted from it when read, so nothing
	/// is kept here.
	/// </summary>
	public void SetNextRewardPoint()
	{
	}
}
