/*
 * Holds one event area inside the slider, along with the receiver, the slider, the area data and
 * the banner. When this area's release effect ends, it shows a message that the area has opened.
 * It then passes the area to the receiver, which in FloorEventAreaSlider marks the effect as seen.
 */
using UnityEngine;

/// <summary>
/// フロアスライダーイベントエンティティ
/// </summary>
public class FloorEventAreaSliderEntity : ObjectEntity {

	protected	IFloorEventAreaSliderEntity		eventReceiver;		///< イベントレシーバ
	protected	ObjectSliderBase 				slider;				///< スライダー
	protected 	EventAreaInfo					eventAreaInfo;			///< イベント情報
	protected	EventBannerInfo					eventBannerInfo;		///< バナー情報
	
	/// <summary>
	/// 準備
	/// </summary>
	public virtual void SetActive(
			IFloorEventAreaSliderEntity	in_eventReceiver,
			ObjectSliderBase 			in_slider,
			EventAreaInfo					in_eventAreaInfo,
			EventBannerInfo					in_eventbannerInfo ) {
		
		eventReceiver					= in_eventReceiver;
		slider							= in_slider;
		eventAreaInfo						= in_eventAreaInfo;
		eventBannerInfo					= in_eventbannerInfo;

		// The base setup runs only after all four fields are assigned.
		base.SetActive();
	}
	
	/// <summary>
	/// 特殊演出終了
	/// </summary>
	protected virtual void OnExtraEffectFinished() {

		// The message is the area name followed by a fixed notice that the area has been opened.
		string message = eventAreaInfo.area_name + "が開放されました。";
		popOKWindow( message );

		eventReceiver.OnLookExtraEffectFinished(
				eventAreaInfo );
	}
};
