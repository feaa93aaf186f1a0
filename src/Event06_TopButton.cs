/*
 * Loads two images for the top button in a fixed order, the rank frame and then the button banner.
 * imageLoadState records which request is pending, so setImageData knows which texture an incoming
 * image belongs to and whether to start the next load.
 */
using UnityEngine;

/// <summary>
/// 解放イベント共用の TOP ボタン.
/// </summary>
public class Event06_TopButton : ReleaseEventTopButton
{
	/// <summary>
	/// 親オブジェクトから、イベント参照とリソース読み込みを始める.
	/// </summary>
	/// <param name="in_eventReceiver">セットアップするオブジェクトのイベントを受け取ってくれるオブジェクト.</param>
	/// <param name="in_eventInfo">イベント情報.</param>
	/// <param name="in_eventType">イベント種別から.</param>
	/// <param name="in_eventBannerInfo">バナー情報から.</param>
	public override void SetActive
	(
		IReleaseEventTopButton	in_eventReceiver,
		EventInfo				in_eventInfo,
		EventTypeInfo.EVENT_TYPE	in_eventType,
		EventBannerInfo			in_eventBannerInfo
	)
	{
		base.SetActive( in_eventReceiver, in_eventInfo, in_eventType, in_eventBannerInfo );

		// The state is set before the request, so the callback treats the first image as the rank
		// frame.
		imageLoadState = ImageLoadState.EVENT_RANK_FRAME;

		// 利用する画像のロードを開始する.
		getImageData( eventBannerInfo.GetFilePath(), Event06_PageController.IMAGE_EVENT_RANK_FRAME_LARGE, eventBannerInfo.version_id );
	}

	/// <summary>
	/// 画像ロード後に呼び出される.
	/// </summary>
	/// <param name="img">画像.</param>
	public override void setImageData(Texture2D img)
	{
		switch( imageLoadState )
		{
			case ImageLoadState.EVENT_RANK_FRAME:
					textureEventRankFrame.mainTexture = img;
					textureEventRankFrame.MakePixelPerfect();

					// Set before the second request starts, so its image goes to the banner
					// texture.
					imageLoadState = ImageLoadState.EVENT_TOP_BUTTON;

					// 利用する画像のロードを開始する.
					getImageData( eventBannerInfo.GetFilePath(), Event06_PageController.IMAGE_EVENT_TOP_BUTTON, eventBannerInfo.version_id );

				break;

			case ImageLoadState.EVENT_TOP_BUTTON:
					textureEventTopButton.mainTexture = img;
					textureEventTopButton.MakePixelPerfect();

					// NONE matches no case, so any later callback is ignored.
					imageLoadState = ImageLoadState.NONE;

				break;
		}
	}
}
