/*
 * Area select page: a vertically dragged map with one icon per area. SetActive resets selectAreaId
 * to -1 and requests the map image. setImageData shows the image and calls CreateAreaMap, which
 * computes the scroll limits, places the icons and scrolls to the last open area. Update clamps
 * the drag panel each frame, but only once that setup has run. Tapping an open area stores its id
 * and opens stage select; tapping a locked one shows the points still needed.
 */
using UnityEngine;
using System.Collections.Generic;

public class Event09_SelectArea : ReleaseEventTypePageBase
{
	public const string PREFAB_NAME			= "Event09_SelectArea";
	private const string AREA_MAP			= "area_map.png";
	public float headerHeight;
	public float footerHeight;
	public Vector2 areaGridNormal;
	public Vector2 areaGridExtra;
	public Transform transformDragPanel;
	public Transform parentAreaIcon;
	public UITexture textureAreaMap;
	/// <summary>
	/// False until CreateAreaMap has computed limitTop and limitBottom, so Update does not clamp
	/// against unset limits.
	/// </summary>
	protected bool isPrepared;
	protected Vector3 prevMapPosition;
	protected UIDraggablePanel dragPanel;
	protected float limitTop;
	protected float limitBottom;


	//=============================
	// MonoBehaviour
	//=============================

	/// <summary>
	/// 毎フレーム実行処理
	/// </summary>
	protected void Update()
	{
		if( isPrepared == false )
		{
			return;
		}

		MapSlideScreenLimit();
		base.Update();
	}

	/// <summary>
	/// ページのセットアップ
	/// </summary>
	public override void SetActive( PageSequencerBase in_sequencer )
	{
		base.SetActive( in_sequencer );

		isPrepared = false;
		dragPanel = transformDragPanel.GetComponent<UIDraggablePanel>();

		// エリア
		sequencer.selectAreaId = -1;

		// エリアマップ画像
		EventBannerInfo eventBannerInfo = sequencer.eventBannerInfo;
		// Completes through the setImageData override, which builds the map.
		getImageData( eventBannerInfo.GetFilePath(), AREA_MAP, eventBannerInfo.version_id );
	}

	//=============================
	// private
	//=============================

	/// <summary>
	/// エリア配置
	/// </summary>
	protected virtual void CreateAreaMap()
	{
		CalculationScreenBounds();
		isPrepared = true;

		Dictionary<int, EventAreaInfo> areaList = sequencer.eventTypeInfo.areaList;
		float positionY = 0.0f;
		int cnt = 1;
		foreach( KeyValuePair<int, EventAreaInfo> kvp in areaList )
		{
			EventAreaInfo areaInfo = kvp.Value;

			//----------
			// アイコン生成
			//----------
			GameObject areaIconObject = InstantiateObjects( "Prefabs/2_TourEventItem/ReleaseEvent/Event09/", "Event09_AreaIcon", parentAreaIcon.gameObject );
			Event09_AreaIcon areaIcon = areaIconObject.GetComponent<Event09_AreaIcon>();
			areaIcon.name = "AreaIcon_"+ areaInfo.event_area_id;
			areaIcon.SetActive( areaInfo, sequencer.eventTypeInfo, sequencer.eventBannerInfo, OnSelectArea );

			//----------
			// 配置情報
			//----------
			Vector2 positionGrid;
			if( areaInfo.open_type == 2 )
			{
				positionGrid = areaGridExtra;
			}
			else
			{
				positionGrid = areaGridNormal;
			}

			//----------
			// 配置
			// 2列なので
			// Xは1,2,1,2...
			// Yは下に並べて行く
			//----------
			Vector3 localPosition = Vector3.zero;
			// cnt starts at 1, so the first icon sits at 2×grid.x and the second at 1×grid.x,
			// alternating. Every icon also gets its own row.
			localPosition.x = positionGrid.x * ( ( ( cnt % 2 ) + 1 ) );
			localPosition.y = positionY;
			areaIcon.transform.localPosition = localPosition;
			// The row step uses the placed area's grid, which is taller or shorter for open_type
			// 2, the same choice SetMapPosition repeats.
			positionY += positionGrid.y;
			cnt++;
		}

		SetMapPosition();
	}

	/// <summary>
	/// マップ可動範囲を計算
	/// </summary>
	protected void CalculationScreenBounds()
	{
		// エリアフッターはデザインFix前提
		float areaFooterScale = 1.5f;
		// Height/width aspect divided by 1.5, floored at 1. At 960×640 the ratio is 1.5/1.5 = 1,
		// giving 960. At 1136×640 it is about 1.775/1.5 ≈ 1.18, giving about 1136.
		float lineSpace = (float)Screen.height / (float)Screen.width;
		float lineSpaceRatio = lineSpace / areaFooterScale;
		if( lineSpaceRatio < 1.0f )
		{
			lineSpaceRatio = 1.0f;
		}
		float screenHeight = 960.0f * lineSpaceRatio;

		//----------
		// マップ可動範囲計算
		//----------
		float allHeight = screenHeight - ( headerHeight + footerHeight );
		float scaleY = textureAreaMap.transform.localScale.y;
		float textureMapPosY = textureAreaMap.transform.localPosition.y;
		// The drag panel's y is held between limitTop and limitBottom (0). limitTop subtracts the
		// visible height between header and footer from the map's scaled height and offset.
		limitTop = -( scaleY - allHeight + textureMapPosY );
		limitBottom = 0.0f;
	}

	/// <summary>
	/// マップスライド制限
	/// </summary>
	protected void MapSlideScreenLimit()
	{
		Vector3 mapPosition = transformDragPanel.localPosition;
		mapPosition += dragPanel.GetNextMoveAmount();
		// The check applies the panel's next move amount first. It compares truncated ints, so an
		// overshoot under one unit is not clamped.
		bool isLimitTop = ( (int)mapPosition.y < (int)limitTop );
		bool isLimitBottom = ( (int)mapPosition.y > (int)limitBottom );
		if( isLimitTop == true )
		{
			mapPosition.y = limitTop;
			dragPanel.IgnoreBoundsY();
		}
		if( isLimitBottom == true )
		{
			mapPosition.y = limitBottom;
			dragPanel.IgnoreBoundsY();
		}

		// The panel is moved only when a limit was hit; otherwise the drag panel's own motion is
		// left alone.
		if( isLimitTop == true || isLimitBottom == true )
		{
			transformDragPanel.transform.localPosition = mapPosition;
		}
		prevMapPosition = mapPosition;
	}

	/// <summary>
	/// マップ位置をセット
	/// </summary>
	protected void SetMapPosition()
	{
		//----------
		// 最上位の解放済みエリアにスライド
		// 解放済みエリア無ければセットしない
		//----------
		EventAreaInfo openMaxArea = null;
		int maxIndex = sequencer.eventTypeInfo.event_area_ids.Count;
		// Scans event_area_ids from the end for the last area that is open.
		for( int i = maxIndex -1; i >= 0; i-- )
		{
			int eventAreaId = sequencer.eventTypeInfo.event_area_ids[i];
			EventAreaInfo areaInfo = sequencer.eventTypeInfo.areaList[eventAreaId];
			if( areaInfo.isOpen == true )
			{
				openMaxArea = areaInfo;
				break;
			}
		}
		if( openMaxArea == null )
		{
			return;
		}

		//----------
		// マップ位置計算
		//----------
		float mapPositionY = 0.0f;
		foreach( KeyValuePair<int, EventAreaInfo> kvp in sequencer.eventTypeInfo.areaList )
		{
			EventAreaInfo areaInfo = kvp.Value;
			// Adds one row height per area with a smaller id, using the same extra or normal grid
			// choice as CreateAreaMap.
			if( areaInfo.event_area_id < openMaxArea.event_area_id )
			{
				if( areaInfo.open_type == 2 )
				{
					mapPositionY += areaGridExtra.y;
				}
				else
				{
					mapPositionY += areaGridNormal.y;
				}
			}
		}

		//----------
		// マップスライド
		//----------
		Vector3 mapPosition = transformDragPanel.transform.localPosition;
		// Moves the map up by the summed height, then MapSlideScreenLimit pulls it back inside the
		// limits if needed.
		mapPosition.y -= mapPositionY;
		transformDragPanel.transform.localPosition = mapPosition;

		MapSlideScreenLimit();
	}

	/// <summary>
	/// エリアマップ画像のセット
	/// </summary>
	public override void setImageData( Texture2D img )
	{
		textureAreaMap.mainTexture = img;
		// Resizes the texture to the image before CreateAreaMap reads its localScale in
		// CalculationScreenBounds.
		textureAreaMap.MakePixelPerfect();
		CreateAreaMap();
	}

	/// <summary>
	/// エリアを選択した
	/// </summary>
	protected virtual void OnSelectArea( EventAreaInfo in_selectArea )
	{
		// ステージ選択中は変更しないの
		if( sequencer.selectAreaId != -1 )
		{
			// Once an area is picked the id is no longer -1, so further taps are ignored until
			// SetActive resets it.
			return;
		}

		if( in_selectArea.isOpen == true )
		{
			//----------
			// 選択エリア
			//----------
			sequencer.selectAreaId = in_selectArea.event_area_id;
			pageSequencer.NextSequence( (int)Event09_PageController.PageType.SELECT_STAGE );
		}
		else
		{
			//----------
			// 開放条件
			//----------
			EventTypeInfo typeInfo = sequencer.eventTypeInfo;
			int eventAreaId = in_selectArea.event_area_id;
			// The points still needed to open this area go into the popup; [FFCC66] is an NGUI
			// colour tag around the number.
			int releasePoint = typeInfo.GetNextAreaReleasePoint( eventAreaId );

			string messageText = "エリア未開放です。\n\nイベントptを貯めてエリアを\n開放してください。";
			messageText += "\n\n"
						+ "エリア開放まで\n"
						+ "あと[FFCC66]" + releasePoint + "pt";
			popOKWindow( messageText );
		}
	}
}
