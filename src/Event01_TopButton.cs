/*
 * Loads two event images in turn for the top button: the large rank frame first, then the
 * top-button image. The second request is made only from inside setImageData, after the first
 * image has arrived. The inherited imageLoadState tells setImageData which texture an incoming
 * image belongs to.
 */
using UnityEngine;

// イベントホームボタン
public class Event01_TopButton : ReleaseEventTopButton
{
	#region パブリック変数
	#endregion
	
	#region プライベート変数
    #endregion
	
	#region コールバック
	public override void SetActive(IReleaseEventTopButton in_eventReceiver, EventInfo in_eventInfo, EventTypeInfo.EVENT_TYPE in_eventType, EventBannerInfo in_eventBannerInfo)
	{
		base.SetActive(in_eventReceiver, in_eventInfo, in_eventType, in_eventBannerInfo);

		// The state must be set before the request so that the callback routes the image to the
		// rank frame.
		imageLoadState = ImageLoadState.EVENT_RANK_FRAME;
		getImageData(eventBannerInfo.GetFilePath(), "hiscore_event_rank_frame_large.png", eventBannerInfo.version_id);
	}
	#endregion
	
	#region メンバ関数
	/// <summary>
	/// Raises the top bg image event.
	/// 背景に乗せるTOP画像を取得
	/// </summary>
	public override void setImageData(Texture2D img){
		switch(imageLoadState)
		{
		case ImageLoadState.EVENT_RANK_FRAME:
			textureEventRankFrame.mainTexture = img;
			textureEventRankFrame.MakePixelPerfect ();

			// The state is advanced before the next request, so the next callback fills the
			// top-button texture.
			imageLoadState = ImageLoadState.EVENT_TOP_BUTTON;
			getImageData(eventBannerInfo.GetFilePath(), "hiscore_top_button.png", eventBannerInfo.version_id);
			break;

		case ImageLoadState.EVENT_TOP_BUTTON:
			textureEventTopButton.mainTexture = img;
			textureEventTopButton.MakePixelPerfect ();

			// NONE ends the chain; the switch has no case for it, so a later image is not placed.
			imageLoadState = ImageLoadState.NONE;
			break;
		}
	}
	#endregion
}
