/*
 * A modal that shows three high-score event images, loaded one after another from the event's file
 * path. SetActive stores the event and version, starts the first request and shows the modal.
 * setImageData places each texture and requests the next one, stepping getTextureState from top
 * banner to gacha to event. getTextureFlg stays true until the last image arrives, and the close
 * handler ignores presses while it is set.
 */
using UnityEngine;

// イベント演出ホーム画面
public class HighScoreEventModal : common_Controller {
	public UITexture topTexture;
	public UITexture gachaTexture;
	public UITexture eventTexture;


	private const string topBannerName		= "event_hi_score_0001.png";
	private const string gachaTextureName	= "event_hi_score_0002.png";
	private const string eventTextureName	= "event_hi_score_0003.png";

	private const int getWait = 0;
	private const int topBannerTexture = 1;
	private const int getGachaTexture = 2;
	private const int getEventTexture = 3;
	/// <summary>
	/// getEnd has the same value, 3, as getEventTexture, so any further image after the end would
	/// be placed on the event texture again.
	/// </summary>
	private const int getEnd = 3;
	private int getTextureState;

	private float version_id							 = 0;
	private EventInfo myEventInfo							 = null;

	private bool getTextureFlg							= false;		// 閉じるのを禁止するフラグ

	#region ループ処理
	void Update () {
		checkEnd();
	}
	#endregion

	public void SetActive(EventInfo myEventInfo, float version_id)
	{
		this.myEventInfo	= myEventInfo;
		this.version_id		= version_id;

		// テクスチャーの生成
		getTextureState 	= topBannerTexture;
		// Set before the first request so that closing is blocked for the whole load chain.
		getTextureFlg		= true;
		getImageData(this.myEventInfo.GetFilePath(), topBannerName, this.version_id);

		onModal_Appear();
	}

	/// <summary>
	/// Raises the top bg image event.
	/// 背景に乗せるTOP画像を取得
	/// </summary>
	public override void setImageData(Texture2D img){
		if(getTextureState == topBannerTexture) {
			topTexture.mainTexture = img;
			getTextureState = getGachaTexture;
			getImageData(myEventInfo.GetFilePath(), gachaTextureName, version_id);
		} else if(getTextureState == getGachaTexture) {
			gachaTexture.mainTexture = img;
			getTextureState = getEventTexture;
			getImageData(myEventInfo.GetFilePath(), eventTextureName, version_id);
		} else if(getTextureState == getEventTexture) {
			eventTexture.mainTexture = img;
			getTextureState = getEnd;
			// Clearing the flag here is what allows the modal to close.
			getTextureFlg = false;
		}
	}
	#region ボタンイベント
	/// <summary>
	/// Returns without hiding while textures are still loading.
	/// </summary>
	private void OnPushClose() { Messages.DebugLog("OnPushClose"); if(getTextureFlg == true) { return; } onModal_Hide(); }  	// 表示を戻す
	#endregion
}
