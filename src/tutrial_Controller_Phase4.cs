/// <summary>
/// チュートリアル４：イベント説明画像を表示
/// </summary>
public class tutrial_Controller_Phase4 : common_Controller {
	/// <summary>
	/// Scene banner IDs on the help screen; they also serve as the state values held in
	/// currentImage.
	/// </summary>
	const int TOUR_TUTORIAL_1         = 5;		//祭限定公演を行ってみよう
	const int TOUR_TUTORIAL_2         = 6;		//フレンド部屋

	int    currentImage = 0;//現在表示してる遷移
	/// <summary>
	/// Next slot in textures to fill; advanced once per received image.
	/// </summary>
	int    index;
	UnityEngine.Texture2D[] textures = new UnityEngine.Texture2D[2];

	public tutrial_Controller_Phase4 () {
	}
	
	
	public void SetActive(){
		ObjectManager.Instance.sceneCon.Header_Hide();
		ObjectManager.Instance.sceneCon.Fooder_Hide();
		// Starting at the first ID begins a chain in which each received image triggers the next
		// request.
		currentImage = TOUR_TUTORIAL_1;
		GetTutorialImage();
	}


	private void GetTutorialImage() {
		SceneBannerInfo BannerInfo = null;
		switch (currentImage) {
		case TOUR_TUTORIAL_1:			//祭限定公演を行ってみよう
			BannerInfo = SceneBannerData.GetSceneBanner(ScreenID.HELP, TOUR_TUTORIAL_1);
			// A missing banner or empty URL ends the whole tutorial without showing any image.
			if (BannerInfo != null && BannerInfo.url.Length > 0) {
				getImageData("Images/Various/", BannerInfo.url, BannerInfo.version_id);
			}
			else {
				this.EndTutorialEvent();
			}
			break;
			
		case TOUR_TUTORIAL_2:			//フレンド部屋
			BannerInfo = SceneBannerData.GetSceneBanner(ScreenID.HELP, TOUR_TUTORIAL_2);
			if (BannerInfo != null && BannerInfo.url.Length > 0) {
				getImageData("Images/Various/", BannerInfo.url, BannerInfo.version_id);
			}
			else {
				this.EndTutorialEvent();
			}
			break;
		}
	}

	//=============================================================
	//	画像を受け取った後の処理
	//=============================================================
	public override void setImageData(UnityEngine.Texture2D img) {

		// Storing before advancing puts the first image in slot 0 and the second in slot 1.
		textures [this.index] = img;
		this.index ++;
		switch(currentImage){
			case TOUR_TUTORIAL_1:
				currentImage = TOUR_TUTORIAL_2;
				this.GetTutorialImage();
			break;
				
			case TOUR_TUTORIAL_2:
				UnityEngine.GameObject TutorialModalEvent = this.InstantiateObjects("Prefabs/TutrialItems/","TutorialModal_Event",ObjectManager.Instance.MainAnchor) ;
				var releaseEventTutorialController = TutorialModalEvent.GetComponent<ReleaseEventTutorialController>() ; 
				// The modal gets both textures and calls EndTutorialEvent when it finishes.
				releaseEventTutorialController.setActive(this.EndTutorialEvent, textures) ;
				break;
		}
	}
	
	//=============================================================
	//	チュートリアル終了
	//=============================================================
	public void EndTutorialEvent() {
		// Notifies the parent tutorial controller, restores the header and footer hidden in
		// SetActive, then destroys this object.
		transform.parent.GetComponent<tutrial_Controller>().endMovie_Tutorial4();
		ObjectManager.Instance.sceneCon.Header_Appear();
		ObjectManager.Instance.sceneCon.Fooder_Appear();
		Destroy(this.gameObject);
	}

}
