/*
 * Fills the area slider with one entity per area, using the extra prefab for areas whose open_type
 * is the full-clear extra type, then lays out the pages and opens the chosen one. OpenAreaDoor
 * later animates the entity on the active page.
 */
using UnityEngine;

public class Event04_AreaSlider : FloorEventAreaSlider
{
	public const string PREFAB_NAME = "Event04_AreaSlider";

	public override void SetActive( IFloorEventAreaSlider in_eventReceiver , int in_eventTypeMode , EventAreaInfo[] in_areaInfoArray , EventBannerInfo in_eventBannerInfo , int in_initPageId = 0 )
	{
		base.SetActive( in_eventReceiver , in_eventTypeMode , in_areaInfoArray , in_eventBannerInfo , in_initPageId );

		// A non-negative result from CheckLookExtraEffect overrides the requested page and
		// switches on the extra unlock effect; otherwise the caller's page is used.
		int initPageIndex = 0;
		initPageIndex = CheckLookExtraEffect();
		bool isLookExtraRelease = initPageIndex >= 0;
		if( isLookExtraRelease == false )
		{
			initPageIndex = in_initPageId;
		}
		// Counts areas with open_type 1 that are not cleared, e.g. three such areas with one
		// cleared give 2, which the extra entity shows as chains.
		int chainCount = 0;
		for( int areaIndex = 0 ; areaIndex < areaInfoArray.Length ; ++areaIndex )
		{
			if( areaInfoArray[areaIndex].open_type == 1 && areaInfoArray[areaIndex].isClear == false )
			{
				++chainCount;
			}
		}

		for( int areaIndex = 0 ; areaIndex < areaInfoArray.Length ; ++areaIndex )
		{
			bool isExtraArea = areaInfoArray[areaIndex].open_type == (int)EXTRA_OPEN_TYPE.FULL_CLEAR;

			string prefabName = string.Empty;
			if( isExtraArea )
			{
				prefabName = "Event04_AreaSliderEntityExtra";
			}
			else
			{
				prefabName = "Event04_AreaSliderEntity";
			}
			GameObject sliderObject = InstantiateObjects( "Prefabs/2_TourEventItem/ReleaseEvent/Event04/" , prefabName , objectParent );
			// Names the object by padded index and area id, e.g. index 3 with area id 7 gives
			// AREA_03_7.
			sliderObject.name = "AREA_" + areaIndex.ToString().PadLeft( 2 , '0' ) + "_" + areaInfoArray[areaIndex].event_area_id.ToString();

			FloorEventAreaSliderEntity sliderEntity = sliderObject.GetComponent<FloorEventAreaSliderEntity>();
			
			if( isExtraArea )
			{
				Event04_AreaSliderEntityExtra areaSliderEntity = sliderEntity as Event04_AreaSliderEntityExtra;
				areaSliderEntity.SetActive( this , this , areaInfoArray[areaIndex] , in_eventBannerInfo , isLookExtraRelease , chainCount );
			}
			else
			{
				Event04_AreaSliderEntity areaSliderEntity = sliderEntity as Event04_AreaSliderEntity;
				areaSliderEntity.SetActive( this , this , areaInfoArray[areaIndex] , in_eventBannerInfo );
			}
			sliderObjects.Add( sliderEntity );
		}
		// Layout and paging run only after every entity is in sliderObjects.
		Reposition();
		SetPageFeedSlide( initPageIndex );
		CreatePagingObject();
	}

	public void OpenAreaDoor()
	{
		Event04_AreaSliderEntityBase entity = null;
		entity = sliderObjects[activeIndex] as Event04_AreaSliderEntityBase;
		entity.OpenDoorAnimation();
	}
}
