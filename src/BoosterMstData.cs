using System.Collections.Generic;

/// <summary>
/// The boosters the user has switched on. A passive booster lets a guest support's passive skill
/// work on the stage kind and event it was switched on for.
/// </summary>
public static class BoosterMstData
{
	/// <summary>
	/// Passive boosters in use: stage_type to the event id it applies to (0 for any).
	/// </summary>
	public static Dictionary<StageInfoBase.STAGE_TYPE, int> usedPassiveBooster = new Dictionary<StageInfoBase.STAGE_TYPE, int>();

	public static bool isUsedPassiveBooster(StageInfoBase.STAGE_TYPE in_stageType, EventInfo in_eventInfo, int in_eventType)
	{
		int eventId;
		if (!usedPassiveBooster.TryGetValue(in_stageType, out eventId))
		{
			return false;
		}
		return eventId == 0 || (in_eventInfo != null && in_eventInfo.event_id == eventId);
	}

	/// <summary>
	/// Booster items the user holds: booster id to count.
	/// </summary>
	public static Dictionary<int, int> userBoosterItem = new Dictionary<int, int>();

	/// <summary>
	/// Reads the passive boosters in use from "user_booster" (stage_type, event_id).
	/// </summary>
	public static void SetUpdateUserBooster(Dictionary<string, object> in_data)
	{
		List<object> boosters;
		if (!Utility.CheckAndGetListData(in_data, "user_booster", out boosters)) return;
		usedPassiveBooster = new Dictionary<StageInfoBase.STAGE_TYPE, int>();
		foreach (object booster in boosters)
		{
			Dictionary<string, object> one = booster as Dictionary<string, object>;
			usedPassiveBooster[(StageInfoBase.STAGE_TYPE)Utility.changeIntItem(one, "stage_type")] = Utility.changeIntItem(one, "event_id");
		}
	}

	/// <summary>
	/// Reads the booster items held from "user_booster_item" (booster_id, num).
	/// </summary>
	public static void SetBoosterItemUserData(Dictionary<string, object> in_data)
	{
		List<object> items;
		if (!Utility.CheckAndGetListData(in_data, "user_booster_item", out items)) return;
		userBoosterItem = new Dictionary<int, int>();
		foreach (object item in items)
		{
			Dictionary<string, object> one = item as Dictionary<string, object>;
			userBoosterItem[Utility.changeIntItem(one, "booster_id")] = Utility.changeIntItem(one, "num");
		}
	}
}
