/*
 * Builds this event's area map on top of Event09_SelectArea. It lays out one icon per area and
 * shows a gacha shortcut while the event gacha is open. When an area is tapped, it either moves
 * the shared sequencer to stage selection or shows how many event points the area still needs.
 */
using UnityEngine;
using System.Collections.Generic;


public class Event10_SelectArea : Event09_SelectArea
{
	public const string PREFAB_NAME = "Event10_SelectArea";

	public Event10_MapGachaButton mapGachaButton;

	//----------------------------------------------------------------------------
	#region MapAnchorItemBase
	public override void SetActive( PageSequencerBase in_sequencer )
	{
		base.SetActive(in_sequencer);
		
		bool isActiveGacha				= false;
		EventInfo currentEventInfo		= sequencer.eventInfo;
		// The gacha button appears only when the event has data for event_gacha_id and that gacha
		// is open. Otherwise it is hidden, and nothing happens if no button is assigned.
		if ( currentEventInfo.eventGachaData.ContainsKey(currentEventInfo.event_gacha_id) )
		{
			EventGachaData eventGachaData		= currentEventInfo.eventGachaData[currentEventInfo.event_gacha_id];
			if ( eventGachaData.IsOpenGacha() )
			{
				isActiveGacha				= true;
			}
		}

		if ( null != mapGachaButton )
		{
			if ( isActiveGacha )
			{
				mapGachaButton.SetActive(sequencer.eventBannerInfo, OnGachaButton);
			}
			else
			{
				mapGachaButton.gameObject.SetActive(false);
			}
		}
	}

	private void OnGachaButton()
	{
		// カルーセルアイコンと同期している
		sequencer.OnMoveGachaPage(sequencer.eventType, 0);
	}
	#endregion MapAnchorItemBase

	#region MapParent
	/// <summary> 各エリアアイコンの作成 </summary>
	protected override void CreateAreaMap()
	{
		CalculationScreenBounds();
		isPrepared					= true;

		Dictionary<int, EventAreaInfo> areaList		= sequencer.eventTypeInfo.areaList;
		float baseY					= 0.0f;
		int cnt						= 1;
		// Icons zigzag: x is gridSize.x times 2 for odd counts and times 1 for even ones, while y
		// adds up each earlier icon's height. With a 100 by 50 grid for every area, icons land at
		// (200, 0), (100, 50) and (200, 100). Areas with open_type 2 use areaGridExtra instead.
		foreach ( KeyValuePair<int, EventAreaInfo> pair in areaList )
		{
			var areaInfo			= pair.Value;
			GameObject obj			= InstantiateObjects(
				"Prefabs/2_TourEventItem/ReleaseEvent/Event10/",
				"Event10_AreaIcon",
				parentAreaIcon.gameObject
			);
			var itemBase			= obj.GetComponent<Event10_AreaIcon>();
			itemBase.name			= "AreaIcon_" + areaInfo.event_area_id;
			itemBase.SetActive(areaInfo, sequencer.eventTypeInfo, sequencer.eventBannerInfo, OnSelectArea);

			// エリアアイコンの座標位置を設定
			Vector2 gridSize;
			if ( areaInfo.open_type == 2 )
			{
				gridSize				= areaGridExtra;
			}
			else
			{
				gridSize				= areaGridNormal;
			}
			
			Vector3 offset			= Vector3.zero;
			offset.x				= gridSize.x * (cnt % 2 + 1);
			offset.y				= baseY;
			itemBase.transform.localPosition	= offset;

			baseY					+= gridSize.y;
			cnt++;
		}

		SetMapPosition();
	}
	#endregion MapParent

	#region Call Back Function
	protected override void OnSelectArea(EventAreaInfo in_selectArea)
	{
		// A tap is acted on only while selectAreaId is -1. Any other value makes the tap do
		// nothing.
		if ( -1 != sequencer.selectAreaId )
		{
			return;
		}

		if ( in_selectArea.isOpen )
		{
			sequencer.selectAreaId = in_selectArea.event_area_id;
			pageSequencer.NextSequence((int)Event10_PageController.PageType.SELECT_STAGE);
		}
		else
		{
			string message				= null;

			var eventTypeInfo			= this.sequencer.eventTypeInfo;
			var selectAreaId			= in_selectArea.event_area_id;
			// For a locked area, the message shows the points still needed, taken from
			// GetNextAreaReleasePoint for that area id.
			var releaseRequire			= eventTypeInfo.GetNextAreaReleasePoint(selectAreaId);
			message						= "エリア未開放です。\n\nイベントptを貯めてエリアを\n開放してください。\n\nエリア開放まで\nあと[FFCC66]" + releaseRequire + "pt";

			popOKWindow(message);
		}
	}
	#endregion Call Back Function
}
