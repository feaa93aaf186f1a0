/*
 * Builds the Event06 area carousel. SetActive first runs CheckLookExtraEffect, which collects the
 * cleared normal areas and picks a page that has a pending effect. It then creates one entity
 * prefab per area, normal or extra, and gives each extra entity the list of cleared normal areas.
 * The slider passes itself to every entity as both event receiver and slider, so entities can call
 * back into OnLookExtraEffectFinished and trigger a relayout. OpenAreaEffect plays the scale tween
 * on the current page.
 */
using UnityEngine;
using System.Collections.Generic;

public class Event06_AreaSlider : FloorEventAreaSlider {
	// 生成するプレファブ名
	public const string PREFAB_NAME = "Event06_AreaSlider";

	// 通常エリアの開放情報リストを設定
	private List<EventAreaInfo> normalAreaClearList;

	/// <summary>
	/// Stored in SetActive so that CheckLookExtraEffect, which runs afterwards, can tell the
	/// Christmas modes apart.
	/// </summary>
	private int eventTypeMode;
	
	/// <summary>
	/// Records what CheckLookExtraEffect and the extra entity found. AREA_DECORATE means a cleared
	/// normal area still has a pending CLEAR effect, and EXTRA_RELEASE means an extra area still
	/// has a pending OPEN effect.
	/// </summary>
	public enum EffectType {
		NONE = 0,
		AREA_DECORATE = 1,
		EXTRA_RELEASE = 2,
	}
	
	// 初期化処理
	public override void SetActive(IFloorEventAreaSlider in_eventReceiver, int in_eventTypeMode,
			EventAreaInfo[] in_areaInfoArray, EventBannerInfo in_eventBannerInfo, int in_initPageId = 0) {
		base.SetActive(in_eventReceiver, in_eventTypeMode, in_areaInfoArray, in_eventBannerInfo, in_initPageId);
		eventTypeMode = in_eventTypeMode;
		// The list must exist before CheckLookExtraEffect runs below, because that method fills
		// it. It is rebuilt on each SetActive, so repeated calls do not pile up entries.
		normalAreaClearList = new List<EventAreaInfo>();
		int initPageId = 0;

		// 挙動確認対象のエリア情報インデックスの設定
		initPageId = CheckLookExtraEffect();
		// A negative result means no effect page qualified, so the caller's requested page is used
		// instead.
		if(initPageId < 0) {
			initPageId = in_initPageId;
		}

		for( int i = 0; i < areaInfoArray.Length; i++ ) {
			// An area opened by FULL_CLEAR gets the extra prefab, and every other open_type gets
			// the normal one.
			bool isOpenExtra = areaInfoArray[i].open_type == (int)EXTRA_OPEN_TYPE.FULL_CLEAR;
			string event_type_key_text = string.Empty;
			// Only Christmas events append a key suffix to the prefab name; other events use the
			// base name as is.
			if( EventInfo.IsChristmas( eventBannerInfo.event_id ) ) {
				event_type_key_text = EventInfo.GetEventTypeKeyText(eventBannerInfo.event_id);
			}

			// エリア追加処理
			string prefabName = string.Empty;
			if( isOpenExtra ) {
				prefabName = Event06_AreaSliderEntityExtra.PREFAB_NAME + event_type_key_text;
			} else {
				prefabName = Event06_AreaSliderEntity.PREFAB_NAME + event_type_key_text;
			}
			GameObject areaSliderEntityGameObject = InstantiateObjects("Prefabs/2_TourEventItem/ReleaseEvent/Event06/", prefabName, objectParent);
			// Names each object by its position and area id; for example, index 3 with area id 105
			// gives AREA_03_105.
			areaSliderEntityGameObject.name = "AREA_" + i.ToString().PadLeft(2, '0') + "_"
				+ areaInfoArray[i].event_area_id.ToString();
			FloorEventAreaSliderEntity areaSliderEntity = areaSliderEntityGameObject.GetComponent<FloorEventAreaSliderEntity>();
			if (isOpenExtra) {
				Event06_AreaSliderEntityExtra areaSliderEntityExtra = areaSliderEntity as Event06_AreaSliderEntityExtra;
				// Extra entities receive a copy of the cleared normal areas. The list is already
				// complete here because CheckLookExtraEffect ran before this loop.
				areaSliderEntityExtra.SetActive(
					this, 
					this,
					areaInfoArray[i], 
					in_eventBannerInfo,
					normalAreaClearList.ToArray(),
					in_eventTypeMode
				);
			} else {
				Event06_AreaSliderEntity areaSliderEntityNormal = areaSliderEntity as Event06_AreaSliderEntity;
				areaSliderEntityNormal.SetActive(
					this, 
					this,
					areaInfoArray[i], 
					in_eventBannerInfo
				);
			}
			sliderObjects.Add(areaSliderEntity);
		}

		// Entities are laid out only after the loop. The slider then jumps to initPageId and
		// builds the paging objects for the full set.
		Reposition();
		
		SetPageFeedSlide(initPageId);
		CreatePagingObject();
	}

	// 挙動を確認する場合に挙動対象のエリアがあるかチェック
	protected override int CheckLookExtraEffect() {
		EffectType effectType = EffectType.NONE;

		bool isExtraOpen = false;
		int extraAreaIndex = -1;

		for( int i = 0; i < areaInfoArray.Length; i++ ) {
			EventAreaInfo areaInfo = areaInfoArray[i];
			if( areaInfo.open_type == 1 ) {
				if( areaInfo.isClear ) {
					// クリア済みノーマルエリアの情報をリストに積む
					normalAreaClearList.Add(areaInfo);
				}
			} else if( areaInfo.open_type == (int)EXTRA_OPEN_TYPE.FULL_CLEAR ) {
				// エキストラエリアの情報を参照
				isExtraOpen = areaInfo.isOpen;
				extraAreaIndex = i;

				// 挙動を確認する場合に挙動対象のエキストラエリアがあるかチェック
				if(areaInfo.IsPlayAreaEffect(EventAreaInfo.AreaState.OPEN)) {
					effectType = EffectType.EXTRA_RELEASE;
				}
			}
		}

		// Decoration effects are looked for only while no extra release is pending and the extra
		// area is still closed.
		if(effectType == EffectType.NONE && !isExtraOpen) {
			foreach(EventAreaInfo areaInfo in normalAreaClearList) {
				if(areaInfo.IsPlayAreaEffect(EventAreaInfo.AreaState.CLEAR)) {
					// ノーマルエリアクリア後の挙動を再生
					effectType = EffectType.AREA_DECORATE;
				}
			}
		}

		if(effectType == EffectType.NONE) {
			// エフェクトタイプが無い場合はリセット
			extraAreaIndex = -1;
		}

		// クリスマスイベント以外ではエキストラ開放時のみ対象とする
		bool isEffect = false;
		isEffect |= eventTypeMode == Event06_PageController.MODE_CHRISTMAS_01;
		isEffect |= eventTypeMode == Event06_PageController.MODE_CHRISTMAS_02;
		if( !isEffect ) {
			if (effectType != EffectType.EXTRA_RELEASE) {
				extraAreaIndex = -1;
			}
		}

		return extraAreaIndex;
	}
	
	// エリア開放演出の再生
	public void OpenAreaEffect() {
		Event06_AreaSliderEntityBase event06AreaSliderEntity = null;
		// Both entity types this slider creates derive from Event06_AreaSliderEntityBase, so the
		// cast holds for whichever page activeIndex points at.
		event06AreaSliderEntity = sliderObjects[activeIndex] as Event06_AreaSliderEntityBase;
		event06AreaSliderEntity.OpenAnimation();
	}

	// エキストラ開放の挙動確認終了
	public override void OnLookExtraEffectFinished(EventAreaInfo in_eventAreaInfo) {

		for(int i = 0; i < areaInfoArray.Length; i++) {
			bool isSameEntity = true;
			// An extra area never moves the page. For a normal area the slider jumps to the page
			// whose area id matches; for example, a match at index 3 calls SetPageFeedSlide(3).
			isSameEntity &= in_eventAreaInfo.open_type != (int)EXTRA_OPEN_TYPE.FULL_CLEAR;
			isSameEntity &= areaInfoArray[i].event_area_id == in_eventAreaInfo.event_area_id;
			if(isSameEntity) {
				// 対象の表示に移動させる
				SetPageFeedSlide(i);
				break;
			}
		}
	}
}
