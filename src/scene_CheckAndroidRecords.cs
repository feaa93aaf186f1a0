/*
 * Checks, on Android, which shop songs a native record plugin finds on the device, and reports the
 * found ids to the server for a purchase bonus. setActive opens a loading modal, registers each
 * unbought song's artist, title, album and track number with the plugin, starts the search and
 * then the CheckFinish coroutine. CheckFinish waits until the plugin reports finished, collects
 * found ids and passes them to sendRecordIncentiveAPI, which posts them, closes the modal and
 * sends "musicCheckEnd" to the caller's object. The server's reply comes back through the success
 * and missed overrides.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;



public class scene_CheckAndroidRecords : common_Controller {

	/// <summary>
	/// One song's search tags; setActive builds one per unbought song but reads only its
	/// targetMusicId.
	/// </summary>
	public struct CertRecord{
		public int targetMusicId;
		
		public string CertArtist;	//	各楽曲のアーティスト
		public string CertTitle;		//	各楽曲のタイトル
		public string CertAlbum;		//	各楽曲のアルバム名
		public string CertTrack;		//	各楽曲のトラックナンバー

		public CertRecord(int musicId, string artist, string title, string album, string track){

			targetMusicId = musicId;
			CertArtist    = artist;
			CertTitle     = title;
			CertAlbum     = album;
			CertTrack     = track;

		}

	}

	public delegate void RecordHitCB(int id);

	private bool hitJudge = false;

	/// <summary>
	/// Filled by CheckFinish; the shown code never clears it, so ids stay across repeated runs on
	/// the same object.
	/// </summary>
	private List<int> send_ids	= new List<int>();

	private GameObject ConnectModal;

	private DateTime checkTime;

	//	終了後のハック済み確定判定をするオブジェクト
	private GameObject called_obj;

	//	CoroutineAPIの並列実行数
	private const int COROUTINE_SPLIT = 100;

	//	=====================================================
	//	初期化
	//	=====================================================
	private void Start () {
	}

	//	=====================================================
	//	毎フレーム呼ばれる
	//	=====================================================
	private void Update (){
	}

	//	=====================================================
	//	外部から実際に呼ばれる方法が、androidの時に呼ばれる
	//	=====================================================
	public void setActive(ShopMusicInfo[] chkmusics,GameObject obj){

		ConnectModal = popConnectingWindow("NOW LOADING");

		RecordCheckPlugin.init();

		Messages.DebugLog("Music_Check_start ( Android )");

		// Every finishing path sends "musicCheckEnd" here, so it must be set before the coroutine
		// ends.
		called_obj = obj;

		List<ShopMusicInfo> ss = new List<ShopMusicInfo>();
		foreach(ShopMusicInfo mInfo in chkmusics){

			// Songs already bought are not registered as search targets.
			if(mInfo.buy_flg == false){

				CertRecord cert = new CertRecord(mInfo.id,
				                                 mInfo.key_artist,
				                                 mInfo.key_title,
				                                 mInfo.key_album,
				                                 mInfo.key_track_num
				                                 );
				RecordCheckPlugin.AddTarget(cert.targetMusicId, mInfo.key_artist,
				                            mInfo.key_title, mInfo.key_album,
				                            mInfo.key_track_num
				                            );
			}
		}

		// Searching finishes later; CheckFinish polls isFinished instead of blocking here.
		RecordCheckPlugin.SearchKick();

		StartCoroutine(CheckFinish(chkmusics));
	}

	public IEnumerator CheckFinish(ShopMusicInfo[] chkmusics){

		while(RecordCheckPlugin.isFinished == false){
			// Yielding resumes the check on the next frame.
			yield return true;
		}

		// Every passed song is queried, bought or not.
		foreach(ShopMusicInfo mi in chkmusics){

			if(RecordCheckPlugin.GetFindStatus(mi.id) == true){
				send_ids.Add(mi.id);
			}
		}

		sendRecordIncentiveAPI(send_ids);
	}


	private void sendRecordIncentiveAPI(List<int> ids){

		string musics = String.Empty;
		int count = 1;

		// With no hits no request is sent; the caller is told and the modal closed at once.
		if(ids.Count == 0){//	検知０の場合
			Messages.DebugLog("COUNT = 0");
			called_obj.SendMessage("musicCheckEnd");

			if(ConnectModal != null){
				Messages.DebugLog("=========connectingModal_end_reset_SetInfo==========");
				ConnectModal.GetComponent<message_Controller_Modal_Loading>().CloseMessage(false);
				ConnectModal = null;
			}

			return;
		}else{
			// For ids 3, 7, 12 this builds "3,7,12" and count ends at 3.
			musics = ids[0].ToString();

			for(int i = 1;i < ids.Count;i ++){
				musics = musics + "," + ids[i];
				count ++;
			}

			Messages.DebugLog(count + " MUSICS CHEK OK");
		}

		ConnectContainer cc = new ConnectContainer();

		cc.url = serverConfig.home_dir + "music/receiveShopIncentive";
		cc.key_value.Add("user_id",		UserData.id.ToString());
		cc.key_value.Add("music_ids",	musics);
		cc.key_value.Add("purchase_flg",	"1");
		updData(cc);
		// Sent right after updData returns, without this method waiting for successUpdate or
		// missedUpdate.
		called_obj.SendMessage("musicCheckEnd");

		if(ConnectModal != null){
			Messages.DebugLog("=========connectingModal_end_reset_SetInfo==========");
			ConnectModal.GetComponent<message_Controller_Modal_Loading>().CloseMessage(false);
			ConnectModal = null;
		}

	}

	public override void successUpdate(object i_json){
		popOKWindow("楽曲を購入したおまけとしてメロディシアンが付与されました。\nメールを確認してください。");
	}

	public override void recvOK_Message(){
		called_obj.SendMessage("musicCheckEnd");
	}

	public override void missedUpdate(object i_json){
		int res = Utility.changeIntItem(((Dictionary<string,object>)i_json)["result"]);

		// A result of -3 shows no error window.
		if(res != -3){
			popErrorWindow("電波状況が良くないようです。\nもう一度お試し下さい。\n◆注意◆\n表示上電波があっても場所によっては繋がりづらい場所があります。");
		}
	}

}
