using System;
using UnityEngine;

/// <summary>
/// The old event list ("80_EventList" under Event_Controller): a row for the weekend event (event
/// type 1) and one for today's weekday event (2), each shown while its event is on. A row opens its
/// event's first page in the list's place; the pages come back to a new list.
/// </summary>
public class Event_Controller_Top : common_Controller
{
	const int EVENT_WEEKEND = 1;
	const int EVENT_DAILY = 2;
	const string WEEK_NAMES = "日月火水木金土";

	public Event_MakeEventList weekendItem;
	public Event_MakeEventList dailyItem;

	void Update()
	{
		checkEnd();
	}

	public void setActive()
	{
		hideBackButton();
		weekendItem.gameObject.SetActive(scene_Controller_EventDat.weekend != null);
		weekendItem.setActive(EVENT_WEEKEND, gameObject);
		dailyItem.gameObject.SetActive(scene_Controller_EventDat.daily != null);
		dailyItem.setActive(EVENT_DAILY, gameObject);
	}

	public void onPushEventItem(int i_event_type)
	{
		GameObject next;
		if (i_event_type == EVENT_WEEKEND)
		{
			next = InstantiateObjects(Def.PATH_EVENT_ITEMS, "811_Event_Info", transform.parent.gameObject);
			next.GetComponent<Event_Controller_Tp1_1_Info>().setActive(scene_Controller_EventDat.weekend);
		}
		else
		{
			next = InstantiateObjects(Def.PATH_EVENT_ITEMS, "821_Event_Rare_Difficult", transform.parent.gameObject);
			Event_Controller_Tp2_1_difficult difficult = next.GetComponent<Event_Controller_Tp2_1_difficult>();
			difficult.weekStr = WEEK_NAMES.Substring((int)DateTime.Now.Add(UserData.seaver_date_diff).DayOfWeek, 1);
			difficult.setActive(scene_Controller_EventDat.daily);
		}
		onMoveItems_StartMove(next, gameObject);
		endFlg = true;
	}
}
