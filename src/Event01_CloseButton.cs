/*
 * After the base setup, requests the small rank-frame image from the event banner's file path.
 * setImageData then puts the loaded texture on the rank frame and resizes it to its pixel size.
 */
using UnityEngine;

// イベントホームボタン
public class Event01_CloseButton : ReleaseEventCloseButton
{
	#region パブリック変数
	#endregion

	#region プライベート変数
    #endregion

	#region デリゲート定義
	#endregion

	#region コールバック
	public override void SetActive(IReleaseEventCloseButton in_eventReceiver, EventInfo in_eventInfo, EventTypeInfo.EVENT_TYPE in_eventType, EventBannerInfo in_eventBannerInfo)
	{
		base.SetActive(in_eventReceiver, in_eventInfo, in_eventType, in_eventBannerInfo);

		// The image is requested only when a rank-frame texture is assigned, so a close button
		// without one loads nothing.
		if(textureEventRankFrame != null) {
			getImageData(eventBannerInfo.GetFilePath(), "hiscore_event_rank_frame_small.png", eventBannerInfo.version_id);
		}
	}
	#endregion

	#region メンバ関数
	/// <summary>
	/// Raises the top bg image event.
	/// 背景に乗せるTOP画像を取得
	/// </summary>
	public override void setImageData(Texture2D img){
		textureEventRankFrame.mainTexture = img;
		textureEventRankFrame.MakePixelPerfect ();
	}
	#endregion
}
