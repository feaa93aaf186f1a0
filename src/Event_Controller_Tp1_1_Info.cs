/*
 * Drives the weekend event screen, which lists the event's stages and starts play on one of them.
 * setActive stores the event, sets the title and builds one row per open stage. When the event has
 * no previous round it greys the last-round area, and it re-lays out the table after a short
 * delay. A row's start press arrives in onPushStart with an index. The music clip is fetched first
 * if needed, then the player's best score for that stage is requested, and the reply in
 * setJsonData opens the skill booster modal. play_stage_num carries the chosen index across these
 * asynchronous callbacks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class Event_Controller_Tp1_1_Info : common_Controller {
	
	private EventInfo_Weekend myevent;
	private int play_index;

	//Auto Crear
	private const int CNST_PLAY_NOW = 0;
	private const int CNST_PLACTICE = 1;
	private const int CNST_NOT_PLAY = 2;
	
	public string plactice_name = string.Empty;
	public Transform ev_item_root;
	public UILabel last_label;
	public UILabel event_title_label;
	public GameObject[] last_trophies;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		checkEnd();
	}
	
	public void setActive(EventInfo_Weekend i_ev){
		
		checkPlayIndex();
		callBackButton();
		
		// myevent must be assigned before makeEventItems runs, because building the rows reads its
		// stage list.
		myevent = i_ev;
		
		event_title_label.text = myevent.ev_description;
		
		makeEventItems();
		
	}

	private void makeEventItems()
	{
		// n advances only when a row is actually created. Each row receives n and later sends it
		// back to onPushStart, which uses it as the index into myevent.stage.
		int n = 0;
		foreach(EventStageInfo ev in myevent.stage){
			
				if ( ev.checkOpenFlg() )
				{
					// The lookup by the plain prefab name reaches the row just added, because each
					// configured row renames itself with a two-digit suffix (e.g. Event1_List00).
					InstantiateObjects("Prefabs/8_EventItems/","Event1_List",ev_item_root.gameObject);
					// The band name comes through two lookups: the stage's music_id gives the
					// band_id in MusicData, and that band_id gives the name in BandData.
					int band_id = MusicData.musicList[ev.music_id].band_id;
					string band_name = BandData.bandList[band_id].name;
					ev_item_root.Find("Event1_List").GetComponent<Event_MakeEvent1_List>().setActive( n,band_name,ev,gameObject);
					n ++;
					
				}
				
		}
		//ラストが無ければ
		if ( myevent.last_id == 0 )
		{
			// A last_id of 0 means there is no previous round to rank, so the label is greyed and
			// every trophy is hidden.
			last_label.color = Color.gray;
			foreach ( GameObject trophy in last_trophies )
			{
				trophy.SetActive(false);
			}
		}
		// The coroutine is started by name with 0.1f as its argument, so the UITable is
		// repositioned 0.1 seconds later instead of immediately.
		StartCoroutine("repos_afterWait",0.1f);
	}
	
	IEnumerator repos_afterWait(float wait_time){
		yield return new WaitForSeconds(wait_time);
		ev_item_root.GetComponent<UITable>().Reposition();
	}
	
	
	
	private void checkPlayIndex()
	{
	}
	
	
	public void checkDisplay()
	{
		// Only children that carry Event_MakeEvent1_List are refreshed, and any other child under
		// the root is skipped. A row calls this through SendMessage when its start press is
		// refused.
		for(int i = 0; i < ev_item_root.childCount; i ++){
			if ( ev_item_root.transform.GetChild(i).GetComponent<Event_MakeEvent1_List>() != null )
			{
				ev_item_root.transform.GetChild(i).GetComponent<Event_MakeEvent1_List>().checkDisplay();
			}
		}
	}
	
	
	public void onPushBackButton()
	{
		// The stage preview track is stopped and the background music restarts through a coroutine
		// before the screen hands over to a freshly created event list.
		stopMusic();
		StartCoroutine( playBGM_withWait() );
		
		InstantiateObjects("Prefabs/8_EventItems/","80_EventList",transform.parent.gameObject);
		transform.parent.Find("80_EventList").GetComponent<Event_Controller_Top>().setActive();
		
		onMoveItems_EndMove(transform.parent.Find("80_EventList").gameObject,gameObject);
		// Update passes endFlg to checkEnd every frame.
		endFlg = true;
	}
	public void onPushRanking()
	{
		InstantiateObjects("Prefabs/8_EventItems/","EventRankingModal",transform.parent.gameObject);
		transform.parent.Find("EventRankingModal").GetComponent<Event_Controller_RankingModal>().setActive(myevent.id,myevent.ranking_type,gameObject);
	}
	public void onPushRanking_LW()
	{
		// This does nothing without a previous round. When there is one, it opens that round's
		// ranking with ranking type 1.
		if ( myevent.last_id != 0 )
		{
			InstantiateObjects("Prefabs/8_EventItems/","EventRankingModal",transform.parent.gameObject);
			transform.parent.Find("EventRankingModal").GetComponent<Event_Controller_RankingModal>().setActive(myevent.last_id,1,gameObject);
		}
	}
	/// <summary>
	/// This holds the selected stage index for setAudioData and setJsonData, which are called later
	/// and receive no index of their own.
	/// </summary>
	private int play_stage_num = 0;
	public void onPushStart(int i_num)
	{
		play_stage_num = i_num;
		MusicInfo music = MusicData.musicList[myevent.stage[play_stage_num].music_id];
		// If the clip is not yet available, current music stops and a download is requested, and
		// setAudioData continues the flow. Otherwise the clip plays and the score request goes out
		// at once.
		if( !checkPlayAudio( "Sounds/Bgm/",music.mp3_name, music.version ) ){
			stopMusic();
			getAudioData("Sounds/Bgm/",  music.mp3_name, music.version );
		}else{
			playAudioData( "Sounds/Bgm/",music.mp3_name, music.version );
			getStageScore( myevent.stage[play_stage_num] );
		}

	}
	
	
	public override void setAudioData(AudioClip i_audio)
	{
		MusicInfo music = MusicData.musicList[myevent.stage[play_stage_num].music_id];
		playAudioData( "Sounds/Bgm/",music.mp3_name, music.version );
		getStageScore( myevent.stage[play_stage_num] );
	}
	
	/// <summary>
	/// This asks for one ranking entry (offset 0, limit 1) for this stage and the current user. The
	/// reply arrives in setJsonData.
	/// </summary>
	private void getStageScore( StageInfo i_stage )
	{
		ConnectContainer container = new ConnectContainer();
		//接続URL
		container.url = serverConfig.home_dir + "quest/getStageRanking";
		container.key_value.Add("stage_id",i_stage.id.ToString() );
		container.key_value.Add("user_id",UserData.id.ToString() );
		container.key_value.Add("offset","0" );
		container.key_value.Add("limit","1" );
		getJson(container);

	}
	public override void setJsonData(object i_json)
	{
		// The reply must hold a "user" object with a "max_score" entry. That value is converted by
		// Utility.changeIntItem and stored on the selected stage before the booster modal opens.
		Dictionary<string,object> li_hash = ( i_json as Dictionary<string,object> )["user"] as Dictionary<string,object>;
		
		myevent.stage[play_stage_num].max_score = Utility.changeIntItem(li_hash["max_score"]);

		
		call_BoosterModal(play_stage_num);
		return;
	}
	public override void missedGetJson(object i_json)
	{
		base.missedGetJson(i_json);
	}
	
	
	public override void recvNG_Message()
	{
		// A rejected server message is handled by checkReTry with argument 0.
		checkReTry(0);
	}
	
	//ブースター画面へ移動
	void call_BoosterModal(int i_stage_num)
	{
		// SelectStageData.stage_id is reset to 0 before the modal is given the converted event
		// stage and the band of its music.
		SelectStageData.stage_id = 0;
		
		//スキルブースターモーダル
		InstantiateObjects("Prefabs/9_Booster/","9_SkillBooster_Modal",GameObject.Find("Anchor"));

		int band_id = MusicData.musicList[myevent.stage[i_stage_num].music_id].band_id;
		GameObject.Find("9_SkillBooster_Modal").GetComponent<booster_Controller>().setActive(myevent.stage[i_stage_num].toStage(),band_id,gameObject);
		GameObject.Find("9_SkillBooster_Modal").GetComponent<booster_Controller>().onModal_Appear(false);
	}
	
	public void onBooster_Hide()
	{
	}
	
}
