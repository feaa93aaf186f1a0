/*
 * Runs a practice modal that shows a song's title, stage name and entry cost, and hands track
 * picks on to the song button. SetActive must run first, since it stores the band, stage and music
 * that later calls read. It then asks for the jacket asset bundle, and setAssetsData later fills
 * the button from it. Update plays the preview once the slide-in has stopped. The start button
 * builds a new stage object with the chosen track and a computed note speed.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrainingStart : common_Controller {
	//コールフラグ
	const int CALL_WAIT = 0;
	const int CALL_EXEC_GAME = 1;
	
	public UILabel musicTitle;
	private BandInfo myBand;
	private StageInfoBase myStage;
	private MusicInfo myMusic;
	private int syori_status;
	public UICheckbox checkBoxSkip;
	public CreateMusicButton musicButton;
	public Transform musicRoot;
	public UILabel studioName;
	public UILabel needSoundoll;
	public TrackSelect trackSelect;

	//アトラス
	private UIAtlas jacketAtlas;

	//ジャケット表示タイマー
	private float wait_time;

	//音楽を再生したかどうか
	private bool getAudioFlg;

	//難易度種類
	private int max_difficult = 0;
	
	private AudioClip playAudio;
	
	public void SetActive(BandInfo band,StudioInfo studio, MusicInfo music, int max_difficult){
		onModal_Appear();
		myBand = band;
		myStage = studio;
		myMusic = music;
		this.max_difficult = max_difficult;
		musicTitle.text = MusicData.musicList[myStage.music_id].title;
		studioName.text = studio.name;
		// Groups thousands, so 12345 shows as "12,345".
		needSoundoll.text = string.Format("{0:#,0}", studio.needSoundoll);
		trackSelect.SetActive(music,this.max_difficult, OnPushedTrackNumber);
			
		// Resets the guard so that a reopened screen can start a game again.
		syori_status = CALL_WAIT;
		getAssetsData("BundlesAndroid/OtherItems/","JacketAtlas.unity3d",OptionData.i_version);
	}
	
	//リスナー
	public override void setAssetsData(AssetBundle i_asset){
		//読み込みアトラスの取得
		GameObject load_object = i_asset.Load ("icons_Jacket") as GameObject;
		jacketAtlas = load_object.GetComponent<UIAtlas> ();
		//シェーダー指定
		jacketAtlas.spriteMaterial.shader = (Shader)Resources.Load ("Shader/TransparentColored");
		// The atlas must be loaded before the button can draw its jacket, which is why this
		// happens here and not in SetActive.
		musicButton.SetActive(0, jacketAtlas, myMusic, max_difficult, null);
	}
	
	private void OnPushedTrackNumber() {
		musicButton.SetDifficult(trackSelect.setTrackNum);
	}
	
	void Update(){
		checkEnd();

		// Time counts only while the slide-in is not moving; after one second the preview plays,
		// and getAudioFlg stops it from playing again.
		if(getAudioFlg==false && !GetComponent<common_MoveItem>().move_Flg){
			//ジャケット画像表示 遷移を待って表示
			if(wait_time < 1f){
				wait_time += Time.deltaTime;
			}else{
				//音楽再生
				playAudioData("Sounds/Bgm/",MusicData.musicList[myMusic.id].mp3_name,MusicData.musicList[myMusic.id].version);
				getAudioFlg=true;
				Resources.UnloadUnusedAssets ();
			}
		}
	}
	
	//閉じるボタン押下時の呼び出しに登録
	private void OnPushCloseButton() {
		// Closing is ignored while a game is running.
		if (!gameConfig.isOtoGameRun) {
			playBGM ();
			onModal_Hide ();
		}
	}

	//スタートボタン押下イベント
	private void OnPushStartButton(){
		// Ignores repeated presses, so only one game object is created.
		if(syori_status!=CALL_EXEC_GAME){
			syori_status = CALL_EXEC_GAME;
			//データセットして画面遷移
			CallExecGame();
			gameConfig.isOtoGameRun = true;
		}
	}

	private void CallExecGame(){
		stopMusic ();
		
		ExecGame ();
	}

	//Musicゲーム（ノーツ表示なし）呼び出し
	private void ExecGame(){
		//AR起動語の確認ポップアップ
		bool ar_modal_flg = false;
		SetDataSelectInfo();
		if (!ar_modal_flg) {
			GameObject data = InstantiateObjects ("Prefabs/D_ConnectObjects/", "00_StageData", gameObject);
			quest_StartOtoGame gameData = data.GetComponent<quest_StartOtoGame>();

			//指定のトラック番号を渡す
			if (trackSelect != null) {
				myStage.track_number = trackSelect.setTrackNum;
			}

			//ノーツ表示速度決め
			float baseSpeed = MusicData.musicList [myStage.music_id].base_speed;
			//本来の速度
			const float trueNoteSpeed = 2.5f;

			// A beat_speed of zero counts as unset, and the base speed stays as it is.
			if (myStage.beat_speed != 0) {
				baseSpeed *= myStage.beat_speed;
			}

			// For example, base_speed 1.2 and beat_speed 1.5 give 1.8, and 1.8 × 2.5 = 4.5.
			float noteSpeed = baseSpeed * trueNoteSpeed;

			// Every sub-timeline gets the same marker speed.
			foreach (OtoTimelineConf tlSettei in gameData.otoStage.TimeLineSub) {
				tlSettei.MarkerSpeed = noteSpeed;
			}

			if (playAudio != null) {
				gameData.setAudio(ref playAudio);
			}

			//オトゲーム呼び出し
			gameData.setActive (myBand, myStage, null, null, false);
		}
	}
	
	//ゲームデータセット
	private void SetDataSelectInfo(){
		SelectStageData.band_id = myBand.id;
		SelectStageData.stage = myStage;
	}
}
