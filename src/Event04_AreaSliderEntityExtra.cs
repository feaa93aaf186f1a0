/*
 * Extra area page with a locked overlay. A locked area shows chains for the unfinished areas
 * counted by the slider. An open area with the unlock effect requested plays a key release with
 * one chain and hides the room until it ends.
 */
using UnityEngine;

public class Event04_AreaSliderEntityExtra : Event04_AreaSliderEntityBase
{
	public const string PREFAB_NAME = "Event04_AreaSliderEntityExtra";

	private Event04_CloseExtraArea closeEffect;

	public void SetActive( IFloorEventAreaSliderEntity in_eventReceiver , ObjectSliderBase in_slider , EventAreaInfo in_eventAreaInfo , EventBannerInfo in_eventbannerInfo , bool in_isLookExtraRelease , int in_chainCount )
	{
		base.SetActive( in_eventReceiver , in_slider , in_eventAreaInfo , in_eventbannerInfo );
		SetIcon();
		GetBaseBackground();
		// エクストラ開放
		if( eventAreaInfo.isOpen && in_isLookExtraRelease )
		{
			GameObject effectObject = InstantiateObjects( "Prefabs/2_TourEventItem/ReleaseEvent/Event04/" , "Event04_CloseExtraArea" , gameObject );
			closeEffect = effectObject.GetComponent<Event04_CloseExtraArea>();
			closeEffect.SetActive( 1 );
			closeEffect.KeyReleaseAnimation( OnExtraEffectFinished );
			objectInRoom.SetActive( false );
		}
		else if( eventAreaInfo.isOpen == false )
		{
			GameObject effectObject = InstantiateObjects( "Prefabs/2_TourEventItem/ReleaseEvent/Event04/" , "Event04_CloseExtraArea" , gameObject );
			closeEffect = effectObject.GetComponent<Event04_CloseExtraArea>();
			closeEffect.SetActive( in_chainCount );
		}
	}

	/// <summary>
	/// Runs when the key release finishes: it shows the room again and removes the overlay.
	/// </summary>
	protected override void OnExtraEffectFinished()
	{
		base.OnExtraEffectFinished();
		objectInRoom.SetActive( true );
		Utility.DestroyObj( closeEffect.gameObject );
	}
}
