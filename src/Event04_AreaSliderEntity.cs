/*
 * Sets up a normal area page: base setup first, then the room and clear icons, then the two-step
 * background and door image load.
 */
using UnityEngine;

public class Event04_AreaSliderEntity : Event04_AreaSliderEntityBase
{
	public const string PREFAB_NAME = "Event04_AreaSliderEntity";

	public override void SetActive ( IFloorEventAreaSliderEntity in_eventReceiver , ObjectSliderBase in_slider , EventAreaInfo in_eventAreaInfo , EventBannerInfo in_eventbannerInfo )
	{
		base.SetActive( in_eventReceiver , in_slider , in_eventAreaInfo , in_eventbannerInfo);
		SetIcon();
		GetBaseBackground();
	}
}
