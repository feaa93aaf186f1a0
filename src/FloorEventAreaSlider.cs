/*
 * Drives a horizontal slider of event areas. SetActive stores the receiver, the area list and the
 * banner. An area with open type FULL_CLEAR has a one-time release effect, tracked in PlayerPrefs
 * with a key built from the event id and area id. CheckLookExtraEffect finds an open FULL_CLEAR
 * area whose key is not yet set to 1. OnLookExtraEffectFinished writes that key, so the effect is
 * not shown again. Tapping the active area either opens it through the receiver or plays the
 * closed sound. For a FULL_CLEAR area that is still closed, the tap also explains how it unlocks.
 */
using UnityEngine;

/// <summary>
/// enum型用クラス
/// 外部特殊表示オープンタイプ
/// </summary>
public enum EXTRA_OPEN_TYPE {
	/// <summary>
	/// These values are compared directly against the integer open_type of each area.
	/// </summary>
	UNDEFINED 	= 1, // 未定義 
	FULL_CLEAR 	= 2, // 全クリアで開放
};

/// <summary>
/// フロアスライダーイベントコントローラ
/// </summary>
public class FloorEventAreaSlider : ObjectSliderHorizontal, IFloorEventAreaSliderEntity {

	private const string LOOK_EXTRA_RELEASE_KEY = "LookExtraRelease";

    public AudioClip seAreaOpen;
    public AudioClip seAreaClose;

	protected	EventBannerInfo				eventBannerInfo;
	protected 	IFloorEventAreaSlider		eventReceiver;	///< イベントレシーバ
	protected 	EventAreaInfo[]				areaInfoArray;

	/// <summary>
	/// 準備
	/// </summary>
	public virtual void SetActive(
			IFloorEventAreaSlider		in_eventReceiver,
			int							in_eventTypeMode,
			EventAreaInfo[]				in_areaInfoArray,
			EventBannerInfo				in_eventBannerInfo,
			int 						in_initPageId = 0) {
		
		base.SetActive();
		
		eventReceiver		= in_eventReceiver;
		areaInfoArray		= in_areaInfoArray;
		eventBannerInfo		= in_eventBannerInfo;
	}
	
	/// <summary>
	/// 特殊演出確認
	/// </summary>
	protected virtual int CheckLookExtraEffect() {

		// The flag is reset to true for every matching area, so one area's saved marker never
		// carries over to the next.
		bool	isUnreleased	= true;
		int		returnValue		= -1;

		// まだ存在していることを考慮して再演出を回避する
		for( int i = 0; i < areaInfoArray.Length; i++ ) {
			if	(
					( areaInfoArray[i].open_type == (int)EXTRA_OPEN_TYPE.FULL_CLEAR )
				&&	( areaInfoArray[i].isOpen )
				) {

				isUnreleased = true;

				string eventKey = FloorEventAreaSlider.LOOK_EXTRA_RELEASE_KEY;
				eventKey += "_" + eventBannerInfo.event_id.ToString();
				eventKey += "_" + areaInfoArray[i].event_area_id.ToString();

				// The effect counts as seen only when the key exists and holds exactly 1; any
				// other stored value plays it again.
				if( PlayerPrefs.HasKey( eventKey ) && ( PlayerPrefs.GetInt( eventKey ) == 1 ) ) {

					isUnreleased = false;
				}

				if( isUnreleased ) {

					// 未解放ならば開放演出を返す
					returnValue = i;
				}
			}
		}

		return returnValue;
	}

    /// <summary>
    /// エリア選択
    /// </summary>
    protected virtual void OnAreaSelectButton() {

        // Taps during a slide are ignored, so activeIndex is read only while the slider is at
        // rest.
        if( IsSlide() ) {

            return;
        }

		if( areaInfoArray[ activeIndex ].isOpen ) {

            if ((null != seAreaOpen)) {

                playSE(seAreaOpen);
            }

			// スライダー中は触らせない
			SetSlideEnable( false );

			// Sliding is locked before the receiver is notified, so the selection cannot change
			// while the area opens.
			eventReceiver.OnAreaSelectButton(
					areaInfoArray[ activeIndex ].event_area_id );

		} else {

            if ((null != seAreaClose)) {
                
                playSE(seAreaClose);
            }

			// A closed area of another open type only plays the sound. A closed FULL_CLEAR area
			// also shows a message that it opens once all stages in the other areas are cleared.
			if( areaInfoArray [ activeIndex ].open_type == (int)EXTRA_OPEN_TYPE.FULL_CLEAR ) {

				popOKWindow( "他のエリア内のステージをすべてクリアすると\n解放されます。" );
			}
		}
	}

	/// <summary>
	/// 特殊演出終了
	/// </summary>
	public virtual void OnLookExtraEffectFinished(
			EventAreaInfo in_eventAreaInfo ) {

		//キー作成
		string eventKey =FloorEventAreaSlider.LOOK_EXTRA_RELEASE_KEY;
		eventKey += "_" + eventBannerInfo.event_id.ToString();
		eventKey += "_" + in_eventAreaInfo.event_area_id.ToString();

		// The key matches the one CheckLookExtraEffect checks. Save writes it out at once, so the
		// effect stays marked as seen after the app restarts.
		PlayerPrefs.SetInt( eventKey, 1 );
		PlayerPrefs.Save();
	}
};
