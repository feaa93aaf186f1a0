/*
 * Sets up the extra area page and drives its decoration and release effects. SetActive uses
 * CheckAreaEffect to decide whether decorations for freshly cleared normal areas (Christmas modes
 * only) or the extra area's own release effect is pending. It then loads the background and play
 * button in sequence and spawns one decoration per cleared normal area. If the release is pending,
 * it also spawns the mode's release effect under the main anchor. Effects report back through
 * OnExtraEffectFinished, which marks areas done, can chain decoration into release, and finally
 * notifies the receiver or shows a popup.
 */
using UnityEngine;
using System.Collections.Generic;


public class Event06_AreaSliderEntityExtra : Event06_AreaSliderEntityBase {

	// 生成するプレファブ名
	public const string PREFAB_NAME = "Event06_AreaSliderEntityExtra";
	
	private enum ImageLoadState {
		NONE = 0,
		BACK = 1,
		PLAY = 2,
	}
	
	public GameObject parentEffect = null;
	public GameObject touchCutObject = null;
	
	private int eventTypeMode;
	/// <summary>
	/// Areas whose pending effects this page is playing; OnExtraEffectFinished marks them finished.
	/// </summary>
	private List<EventAreaInfo> effectAreaList;
	private EventAreaInfo[] normalAreaClearArray = null;
	/// <summary>
	/// Set by CheckAreaEffect. GetDecorateImage, the release check in SetActive and
	/// OnExtraEffectFinished all branch on it.
	/// </summary>
	private Event06_AreaSlider.EffectType effectType;

	private ImageLoadState imageLoadState;


	// 初期化処理
	public void SetActive(
		IFloorEventAreaSliderEntity in_eventReceiver,
		ObjectSliderBase in_slider,
		EventAreaInfo in_eventAreaInfo,
		EventBannerInfo in_eventbannerInfo,
		EventAreaInfo[] in_normalAreaClearList,
		int in_eventTypeMode
	) {
		// 初期化
		base.SetActive(
			in_eventReceiver,
			in_slider,
			in_eventAreaInfo,
			in_eventbannerInfo
		);

		eventTypeMode = in_eventTypeMode;

		// 通常エリア情報の設定
		normalAreaClearArray = in_normalAreaClearList;

		// 挙動を確認するエリアのチェック
		effectAreaList = new List<EventAreaInfo>();
		effectType = Event06_AreaSlider.EffectType.NONE;
		// Must run before GetDecorateImage and the release check below, since both read
		// effectType.
		CheckAreaEffect();

		// アイコンの設定
		SetIcon();
		// ベース背景画像の取得
		GetBackgroundImage();
		// エキストラエリア装飾の生成
		GetDecorateImage();

		// エキストラ開放演出の再生
		if(effectType == Event06_AreaSlider.EffectType.EXTRA_RELEASE) {
			PlayExtraAreaReleaseEffect();
		}
	}

	// ベース背景画像の取得
	private void GetBackgroundImage() {
		string imageName = string.Empty;
		// The background choice depends on open state alone; setImageData continues the chain with
		// the play button.
		if(eventAreaInfo.isOpen) {
			imageName = "extra_area_back_after.png";
		} else {
			imageName = "extra_area_back_before.png";
		}
		imageLoadState = ImageLoadState.BACK;
		getImageData(eventBannerInfo.GetFilePath(), imageName, eventBannerInfo.version_id);
	}

	// エキストラエリア装飾の生成
	private void GetDecorateImage() {
		bool isClear = false;
		// Decorations are wanted while the extra area is closed or a decoration effect is pending,
		// and only in the Christmas modes.
		isClear |= !eventAreaInfo.isOpen;
		isClear |= effectType == Event06_AreaSlider.EffectType.AREA_DECORATE;

		// エリア開放時演出するかの判定
		bool isEffect = false;
		isEffect |= eventTypeMode == Event06_PageController.MODE_CHRISTMAS_01;
		isEffect |= eventTypeMode == Event06_PageController.MODE_CHRISTMAS_02;
		if( isClear && isEffect && normalAreaClearArray != null ) {
			// クリスマスイベント条件下
			for( int i = 0; i < normalAreaClearArray.Length; i++ ) {
				// Creates one decoration per cleared normal area, using its index as texture depth
				// so later areas draw above earlier ones. For example, the second of areas 101 and
				// 105 gets depth 1 and the name ExtraAreaDecorate_105.
				GameObject effectObject = InstantiateObjects(
					"Prefabs/2_TourEventItem/ReleaseEvent/Event06/",
					Event06_ExtraAreaDecorate.PREFAB_NAME,
					parentEffect
				);
				effectObject.name = "ExtraAreaDecorate_" + normalAreaClearArray[i].event_area_id.ToString();
				Event06_ExtraAreaDecorate extraAreaDecorate = effectObject.GetComponent<Event06_ExtraAreaDecorate>();
				extraAreaDecorate.SetActive(
					normalAreaClearArray[i],
					eventBannerInfo,
					i, OnExtraEffectFinished);
			}
		}
	}

	// エキストラエリア開放演出の再生
	private void PlayExtraAreaReleaseEffect() {
		string prefabName = string.Empty;

		// The effect is parented to the main anchor rather than to this page.
		GameObject rootObject = ObjectManager.Instance.MainAnchor;

		Event06_ExtraAreaReleaseBase extraAreaRelease = null;
		// Any mode without a case leaves extraAreaRelease null, so nothing plays and
		// OnExtraEffectFinished is not triggered from here.
		switch (eventTypeMode) {
		case Event06_PageController.MODE_CHRISTMAS_01:
		case Event06_PageController.MODE_CHRISTMAS_02:
			// クリスマスエフェクトの再生
			prefabName = "Event06_ExtraAreaRelease_Christmas";
			GameObject christmasEffectObject = InstantiateObjects(
				"Prefabs/2_TourEventItem/ReleaseEvent/Event06/",
				prefabName, 
				rootObject
			);
			extraAreaRelease = christmasEffectObject.GetComponent<Event06_ExtraAreaRelease_Christmas>();
			break;
		case Event06_PageController.MODE_NEW_YEAR_01:
		case Event06_PageController.MODE_NEW_YEAR_02:
			// 正月エフェクトの再生
			prefabName = "Event06_ExtraAreaRelease_NewYear";
			GameObject extraAreaReleaseEffectObject = InstantiateObjects(
				"Prefabs/2_TourEventItem/ReleaseEvent/Event06/",
				prefabName, 
				rootObject
			);
			extraAreaRelease = extraAreaReleaseEffectObject.GetComponent<Event06_ExtraAreaRelease_NewYear>();
			break;
		case Event06_PageController.MODE_VALENTINE:
			// バレンタインエフェクトの再生
			prefabName = "Event06_ExtraAreaRelease_Valentine";
			GameObject valentineEffectObject = InstantiateObjects(
				"Prefabs/2_TourEventItem/ReleaseEvent/Event06/",
				prefabName,
				rootObject
			);
			extraAreaRelease = valentineEffectObject.GetComponent<Event06_ExtraAreaRelease_Valentine>();
			break;
		case Event06_PageController.MODE_WHITE_DAY:
			// ホワイトデーエフェクトの再生
			prefabName = "Event06_ExtraAreaRelease_WhiteDay";
			GameObject whiteDayEffectObject = InstantiateObjects(
				"Prefabs/2_TourEventItem/ReleaseEvent/Event06/",
				prefabName,
				rootObject
			);
			extraAreaRelease = whiteDayEffectObject.GetComponent<Event06_ExtraAreaRelease_WhiteDay>();
			break;
		case Event06_PageController.MODE_2015_04_FIRST:
			// 20150430エフェクトの再生
			prefabName = "Event06_ExtraAreaRelease_201504First";
			GameObject twentyEffectObject = InstantiateObjects(
				"Prefabs/2_TourEventItem/ReleaseEvent/Event06/",
				prefabName,
				rootObject
			);
			extraAreaRelease = twentyEffectObject.GetComponent<Event06_ExtraAreaRelease_201504First>();
			break;
		}

		if(extraAreaRelease != null) {
			// The release object calls OnExtraEffectFinished when its animation ends and then
			// destroys itself.
			extraAreaRelease.SetActive(OnExtraEffectFinished, eventBannerInfo, eventTypeMode);
		}
	}

	// 挙動対象エリアがあるかチェック
	private bool CheckAreaEffect() {
		// Example: in Christmas mode, a closed extra area with cleared normals A (pending CLEAR)
		// and B (none pending) yields effectAreaList [A] and AREA_DECORATE. If no decoration is
		// pending but this area's OPEN effect is, the list becomes just this area and the type
		// becomes EXTRA_RELEASE.
		bool isEffect = false;
		effectType = Event06_AreaSlider.EffectType.NONE;

		for(int i = 0; i < normalAreaClearArray.Length; i++) {
			// Both checks are the same on every pass: an open extra area or a non-Christmas mode
			// ends the scan at once, so decorations are only looked for in the Christmas modes.
			if(eventAreaInfo.isOpen) {
				break;
			}
			
			bool isEffect2 = false;
			isEffect2 |= eventTypeMode == Event06_PageController.MODE_CHRISTMAS_01;
			isEffect2 |= eventTypeMode == Event06_PageController.MODE_CHRISTMAS_02;
			if(!isEffect2) {
				break;
			}
			
			if(normalAreaClearArray[i].IsPlayAreaEffect(EventAreaInfo.AreaState.CLEAR)) {
				effectAreaList.Add(normalAreaClearArray[i]);
				effectType = Event06_AreaSlider.EffectType.AREA_DECORATE;
			}
		}

		// A release is picked only when no decoration is pending, so decorations play before the
		// release.
		if(
			effectType == Event06_AreaSlider.EffectType.NONE &&
			eventAreaInfo.IsPlayAreaEffect(EventAreaInfo.AreaState.OPEN)) {
			
			effectAreaList.Clear();
			effectAreaList.Add(eventAreaInfo);
			effectType = Event06_AreaSlider.EffectType.EXTRA_RELEASE;
		}

		isEffect = effectType != Event06_AreaSlider.EffectType.NONE;
		// touchCutObject is shown exactly while some effect is pending.
		touchCutObject.SetActive(isEffect);
		
		return isEffect;
	}
	
	// 画像読み込み完了
	public override void setImageData(Texture2D img) {
		switch (imageLoadState) {
		// Unlike the normal page, layout is redone right after the background arrives, since the
		// background sets the size; the play button is then requested.
		case ImageLoadState.BACK:
			// ベース画像の設定
			textureBack.mainTexture = img;
			textureBack.MakePixelPerfect();
			
			imageLoadState = ImageLoadState.NONE;
			// サイズの計算
			CalcSize();
			// 再構築
			slider.Reposition();
			// 現在位置に移動
			slider.DisplayCurrentPage();
			// 挑戦ボタン画像の取得
			imageLoadState = ImageLoadState.PLAY;
			getImageData(eventBannerInfo.GetFilePath(), "area_play_button.png", eventBannerInfo.version_id);
			break;
		case ImageLoadState.PLAY:
			// 挑戦ボタン画像の設定
			texturePlay.mainTexture = img;
			texturePlay.MakePixelPerfect();
			// アイコンの座標を設定したインスタンスの設定
			Vector3 pos = objectAreaClearIcon.transform.localPosition;
			// Same icon placement as the normal page: half the play texture's width to the left
			// and its full height up.
			pos.x = -texturePlay.transform.localScale.x / 2f;
			pos.y = texturePlay.transform.localScale.y;
			objectAreaClearIcon.transform.localPosition = pos;
			
			imageLoadState = ImageLoadState.NONE;
			break;
		}
	}

	// エフェクト再生終了
	protected override void OnExtraEffectFinished() {
		// Decoration branch: every listed area is marked finished, and areaInfo ends as the last
		// one. The receiver later uses that area to pick which page to show.
		if(effectType == Event06_AreaSlider.EffectType.AREA_DECORATE) {
			EventAreaInfo areaInfo = null;
			foreach(EventAreaInfo info in effectAreaList) {
				areaInfo = info;
				areaInfo.SetPlayAreaEffectFinish();
			}

			// 挙動対象エリアがあるかチェック
			CheckAreaEffect();

			// Rechecking after marking lets a pending extra release follow straight on from the
			// decorations.
			if(effectType == Event06_AreaSlider.EffectType.EXTRA_RELEASE) {
				// エキストラ開放演出の再生
				PlayExtraAreaReleaseEffect();
			} else {
				touchCutObject.SetActive(false);

				// エフェクト再生外処理
				eventReceiver.OnLookExtraEffectFinished(areaInfo);
			}
		} else {
			// Release branch: the list's first entry is this extra area, since CheckAreaEffect put
			// it there alone.
			EventAreaInfo areaInfo = effectAreaList[0];
			areaInfo.SetPlayAreaEffectFinish();
			
			touchCutObject.SetActive(false);
			
			
			// Ends with an OK popup naming the released area instead of notifying the receiver.
			string message = eventAreaInfo.area_name + "が開放されました。";
			popOKWindow(message);
		}
	}
}
