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
}
