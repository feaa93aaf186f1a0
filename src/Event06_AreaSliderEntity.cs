/*
 * Sets up a normal area page. After the shared base setup and the icon toggling, it loads its
 * images one at a time, and imageLoadState tells setImageData which texture each arriving image
 * belongs to. Christmas events load the back image, then the play button, then the decoration;
 * other events skip the back image. After the last image arrives, the entity recomputes its size
 * and has the slider relayout and redisplay the current page.
 */
using UnityEngine;

public class Event06_AreaSliderEntity : Event06_AreaSliderEntityBase {

	// 生成するプレファブ名
	public const string PREFAB_NAME = "Event06_AreaSliderEntity";
	
	public UITexture textureDecorate = null;

	private enum ImageLoadState {
		NONE = 0,
		BACK = 1,
		PLAY = 2,
		DECORATE = 3,
	}

	/// <summary>
	/// Each setImageData step requests the next image, so only one load is outstanding at a time
	/// and this state names it.
	/// </summary>
	private ImageLoadState imageLoadState;

	// 初期化処理
	public void SetActive(
		IFloorEventAreaSliderEntity in_eventReceiver,
		ObjectSliderBase in_slider,
		EventAreaInfo in_eventAreaInfo,
		EventBannerInfo in_eventbannerInfo
	) {
		// 初期化
		base.SetActive(
			in_eventReceiver,
			in_slider,
			in_eventAreaInfo,
			in_eventbannerInfo
		);

		// アイコンの設定
		SetIcon();
		
		bool is_christmas = false;
		is_christmas = EventInfo.IsChristmas( in_eventbannerInfo.event_id );

		if( is_christmas ) {
			// 背景画像の取得
			imageLoadState = ImageLoadState.BACK;
			getImageData(eventBannerInfo.GetFilePath(), "area_back_base.png", eventBannerInfo.version_id);
		} else {
			// 挑戦ボタン画像の取得
			imageLoadState = ImageLoadState.PLAY;
			getImageData(eventBannerInfo.GetFilePath(), "area_play_button.png", eventBannerInfo.version_id);
		}
	}

	public override void setImageData(Texture2D img) {
		switch (imageLoadState) {
		case ImageLoadState.BACK:
			// ベース画像の設定
			textureBack.mainTexture = img;
			textureBack.MakePixelPerfect();
			// 挑戦ボタン画像の取得
			imageLoadState = ImageLoadState.PLAY;
			getImageData(eventBannerInfo.GetFilePath(), "area_play_button.png", eventBannerInfo.version_id);
			break;
		case ImageLoadState.PLAY:
			// 挑戦ボタン画像の設定
			texturePlay.mainTexture = img;
			texturePlay.MakePixelPerfect();
			
			string imageName;
			// The decoration file depends on clear state and area id; for example, cleared area 7
			// loads area_back_after_7.png.
			if(eventAreaInfo.isClear) {
				imageName = "area_back_after_";
			} else {
				imageName = "area_back_before_";
			}

			// アイコンの座標を設定したインスタンスの設定
			Vector3 pos = objectAreaClearIcon.transform.localPosition;
			// Reads the play texture's scale as set just above by MakePixelPerfect. A scale of 200
			// by 80 puts the clear icon at x -100, y 80.
			pos.x = -texturePlay.transform.localScale.x / 2f;
			pos.y = texturePlay.transform.localScale.y;
			objectAreaClearIcon.transform.localPosition = pos;

			imageLoadState = ImageLoadState.DECORATE;
			imageName = imageName + eventAreaInfo.event_area_id.ToString() + ".png";
			getImageData(eventBannerInfo.GetFilePath(), imageName, eventBannerInfo.version_id);
			break;
		case ImageLoadState.DECORATE:
			textureDecorate.mainTexture = img;
			textureDecorate.MakePixelPerfect();

			// The page size depends on the loaded images, so layout is redone once the final image
			// arrives.
			imageLoadState = ImageLoadState.NONE;
			// サイズの計算
			CalcSize();
			// 再構築
			slider.Reposition();
			// 現在位置に移動
			slider.DisplayCurrentPage();
			
			imageLoadState = ImageLoadState.NONE;
			break;
		}
	}
}
