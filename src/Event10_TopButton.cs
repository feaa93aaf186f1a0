/*
 * Event10 top button. After the base setup it loads two images in turn, the rank frame and then
 * the top button. imageLoadState sends each loaded texture to the right UITexture and chooses the
 * next request.
 */
using UnityEngine;

public class Event10_TopButton : ReleaseEventTopButton {

	#region программный код
	#region open public method
	
	// START
	public override void SetActive(IReleaseEventTopButton in_eventReceiver, EventInfo in_eventInfo,
	                               EventTypeInfo.EVENT_TYPE in_eventType, EventBannerInfo in_eventBannerInfo) {
		
		base.SetActive(in_eventReceiver, in_eventInfo, in_eventType, in_eventBannerInfo);
		
		// 画像のURLを作成
		imageLoadState = ImageLoadState.EVENT_RANK_FRAME;
		getImageData(
			eventBannerInfo.GetFilePath (), 
			"event_rank_frame_large.png",
			eventBannerInfo.version_id
			);
	}
	
	// createでURLで作った画像をオブジェクトにセットする
	public override void setImageData(Texture2D img) {
		switch (imageLoadState) {
		case ImageLoadState.EVENT_RANK_FRAME:	// 順位枠
			textureEventRankFrame.mainTexture = img;
			textureEventRankFrame.MakePixelPerfect ();
			// The state moves on before the second request, so the next texture lands on the top
			// button.
			imageLoadState = ImageLoadState.EVENT_TOP_BUTTON;
			getImageData(
				eventBannerInfo.GetFilePath (), 
				"top_button.png",
				eventBannerInfo.version_id
				);
			break;

		case ImageLoadState.EVENT_TOP_BUTTON:	// TOPボタン
			textureEventTopButton.mainTexture = img;
			textureEventTopButton.MakePixelPerfect ();
			// NONE ends the chain, so any later texture is not placed.
			imageLoadState = ImageLoadState.NONE;
			break;
		}
	}
	
	#endregion
	#endregion
}
