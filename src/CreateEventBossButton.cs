using UnityEngine;

/// <summary>
/// The quest button of an event type's boss stage (it belongs to no area).
/// </summary>
public class CreateEventBossButton : EventQuestButton
{
	public void SetActive(IEventQuestButton in_eventReceiver, EventInfo in_eventInfo, int in_index, UIAtlas in_atlas, EventTypeInfo.EVENT_TYPE in_eventType, ReleaseEventStageInfo in_bossStage)
	{
		SetActive(in_eventReceiver, in_eventInfo, in_index, in_atlas, in_eventType, in_bossStage, null);
	}
}
