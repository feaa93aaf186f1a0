/*
 * Builds the area-select page. SetActive fills the boss meter, then looks for the first visible
 * area whose clear effect is pending; if one exists, it goes straight to that area's stage page,
 * and otherwise it creates a button for each open area in the given order. Buttons load their
 * images on their own and report back through OnCreatedAreaButton, and the grid is laid out once
 * the last one has reported.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// クリスマスのエリア選択ページ.
/// </summary>
public class Event07_AreaSelect : Event07_SelectPageBase, IEvent07_AreaButton
{
	public const string PREFAB_NAME	= "Event07_AreaSelect";

	/// <summary>
	/// ボスゲージ.
	/// </summary>
	public OneWayMeter		bossMeter;

	private UIGrid grid;
	private int	createCount;

	/// <summary>
	/// 初期化処理.
	/// </summary>
	/// <param name="in_pageSequencer">シーケンサー.</param>
	public override void SetActive( PageSequencerBase in_pageSequencer )
	{
		base.SetActive( in_pageSequencer );

		// ボスゲージのセット
		Event07_UserInfo userInfo = eventTypeInfo.userEventInfo as Event07_UserInfo;
		// The gauge is scaled down by 100 for the meter, so 45 becomes 0.45.
		bossMeter.SetMeter( userInfo.boss_gauge / 100.0f );

		grid = objectParentSelectList.GetComponent<UIGrid>();

		EventAreaInfo fitArea = null;
		// Stops at the first match in the dictionary's enumeration order.
		foreach( KeyValuePair<int, EventAreaInfo> data in eventTypeInfo.areaList )
		{
			// 隠しエリアを避ける (※隠しエリアは保存時に出す).
			bool isHiddenArea = ( data.Value.open_type == (int)EventAreaInfo.AreaOpenType.HIDDEN );

			if( isHiddenArea == false )
			{
				// クリアのフラグが建っているエリアがあった場合は、エリア選択ではなくステージ選択へ.
				if( data.Value.IsPlayAreaEffect( EventAreaInfo.AreaState.CLEAR ) == true )
				{
					fitArea = data.Value;
					break;
				}
			}
		}

		if( fitArea != null )
		{
			// ステージ選択へ
			OnSelectArea( fitArea );
		}
		else
		{
			// エリア一覧の作成
			CreateSelectList();
		}
	}

	/// <summary>
	/// エリア一覧の作成.
	/// </summary>
	protected void CreateSelectList()
	{
		createCount = 0;
		// Reset to a small value, so the tallest reported button sets the row height.
		grid.cellHeight = 1.0f;

		// Ids missing from areaList are skipped; i is the index in the order list, so the number
		// in a button name can skip values.
		for( int i = 0; i < eventTypeInfo.getOrderAreaIds.Count; i++ )
		{
			// エリアの検索.
			if( eventTypeInfo.areaList.ContainsKey( eventTypeInfo.getOrderAreaIds[i] ) == true )
			{
				EventAreaInfo areaInfo = eventTypeInfo.areaList[ eventTypeInfo.getOrderAreaIds[i] ];

				// エリアが開いている場合にのみ表示.
				if( areaInfo.isOpen == true )
				{
					// ボタンの生成.
					GameObject buttonObject = InstantiateObjects( "Prefabs/2_TourEventItem/ReleaseEvent/Event07/", Event07_AreaButton.PREFAB_NAME, objectParentSelectList );
					buttonObject.name = i.ToString().PadLeft( 2, '0' ) + "_AreaButton_" + areaInfo.event_area_id;
					Event07_AreaButton eventAreaButton = buttonObject.GetComponent<Event07_AreaButton>();
					eventAreaButton.SetActive( this, areaInfo, eventBannerInfo, eventTypeInfo.user_score );
					// One count per button; each button decrements it after its image loads and
					// its layout is done.
					++createCount;
				}
			}
		}

	}

	/// <summary>
	/// ボタンの作成通知.
	/// </summary>
	/// <param name="in_size">In_size.</param>
	public void OnCreatedAreaButton( Vector2 in_size )
	{
		--createCount;

		if( grid.cellHeight < in_size.y )
		{
			grid.cellHeight = in_size.y;
		}

		// The layout runs only after every created button has reported; with no open areas, this
		// never runs.
		if( createCount <= 0 )
		{
			grid.Reposition();
		}
	}

	/// <summary>
	/// エリアボタンを押した.
	/// </summary>
	/// <param name="in_eventAreaInfo">In_event area info.</param>
	public void OnSelectArea( EventAreaInfo in_eventAreaInfo )
	{
		// The chosen area is written to the sequencer before the page changes, because the stage
		// page reads it.
		sequencer.selectAreaId = in_eventAreaInfo.event_area_id;
		sequencer.NextSequence( (int)Event07_PageController.PageType.SELECT_STAGE );
	}
}
