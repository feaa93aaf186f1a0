/*
 * Area select for event 06, built on event 04's. It chooses the slider's starting index, spawns
 * the event 06 slider with it and guards area selection.
 */
using UnityEngine;

public class Event06_AreaSelect : Event04_AreaSelect
{
	public const string PREFAB_NAME = "Event06_AreaSelect";

	protected override void CreateAreaSlider()
	{
		// With a selected area id, the index is that area's list position; if no id matches, it
		// ends equal to the list count.
		int num = 0;
		if (sequencer.selectAreaId > 0)
		{
			for (int i = 0; i < eventAreaInfoList.Count; i++)
			{
				if (eventAreaInfoList[i].event_area_id == sequencer.selectAreaId)
				{
					break;
				}
				num++;
			}
		}
		else
		{
			// Without a selected id, the last open area with open_type 2 wins; open ones at
			// indices 1 and 3 give 3, and none gives 0.
			for (int j = 0; j < eventAreaInfoList.Count; j++)
			{
				if (eventAreaInfoList[j].open_type == 2 && eventAreaInfoList[j].isOpen)
				{
					num = j;
				}
			}
		}
		// The id is reset so the next build falls back to the default search.
		sequencer.selectAreaId = -1;
		GameObject gameObject = InstantiateObjects("Prefabs/2_TourEventItem/ReleaseEvent/Event06/", "Event06_AreaSlider", base.gameObject);
		slider = gameObject.GetComponent<FloorEventAreaSlider>();
		slider.SetActive(this, eventTypeInfo.event_mode_id, eventAreaInfoList.ToArray(), eventBannerInfo, num);
	}

	public void SelectAreaEffect()
	{
		(slider as Event06_AreaSlider).OpenAreaEffect();
	}

	public override void OnAreaSelectButton(int in_eventAreaId)
	{
		// A tap is ignored once an area has been selected.
		if (!sequencer.IsAreaSelected())
		{
			sequencer.selectAreaId = in_eventAreaId;
			sequencer.NextSequence((int)Event06_PageController.PageType.SELECT_STAGE);
		}
	}
}
