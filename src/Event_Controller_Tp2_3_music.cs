/*
 * Shows the music choice for a daily event once a band and difficulty are chosen. setActive fills
 * the band panel and lists the music of every quest in QuestData, each with the star count of the
 * chosen stage. Preview and decide presses come from the list buttons. Both write the music id
 * into the normal and extra stage. Decide makes sure the clip is loaded (setAudioData resumes
 * after a download) and then opens the skill booster modal with the stage matching the difficulty.
 * The back button restores background music and rebuilds the band screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class Event_Controller_Tp2_3_music : common_Controller {	
	
	//Auto Crear
	public Transform t_parent;
	public UISprite bandLogo;
	public UILabel bandName;
	public UILabel band_atk;
	public UILabel band_def;
	public UILabel band_hp;
	public quest_MakeCharaItems CharaItem;
	
	//元画面と同じものを使う場合の処理モード
	private int syori_status;
	private const int PLAY_AUDIO = 1;
	private const int PLAY_OTOGAME = 2;
	
	
	private BandInfo myband;
	private int difficult;
	private EventInfo_Daily myevent;
	
	public string weekStr;
	
	private AudioClip playAudio;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		checkEnd();
	}

	public void setActive(int i_difficult,BandInfo i_band,EventInfo_Daily i_ev)
	{
		header_title = weekStr + "曜日イベント";
		callBackButton();
		
		myevent = i_ev;
		difficult = i_difficult;
		myband = i_band;

		// The character item panel is filled from the band id with its flag set to true.
		CharaItem.setActive(i_band.id, true);
		
		bandLogo.spriteName = myband.getLogoImage();
		bandName.text = myband.name;
		band_atk.text = "ATK:" + myband.soul.ToString();
		band_hp.text  = "HP:" + myband.hp .ToString();
		
		makeMusicList(myband);
	}


	//楽曲リスト作成
	private void makeMusicList(BandInfo i_band)
	{
		
		// A button is created for every entry in QuestData.questList, with no filter on the
		// selected band.
		foreach ( KeyValuePair<int, QuestInfo> kvp2 in QuestData.questList ) {
			
			InstantiateObjects("Prefabs/8_EventItems/","MusicButton",t_parent.gameObject);
			int stageDifficult = 0;
			// Difficulty 1 takes the normal stage's star count and any other value takes the extra
			// stage's. The result is the same for every row.
			if ( difficult == 1 )
			{
				stageDifficult = myevent.stage.stage_difficult;
			}else{
				stageDifficult = myevent.ex_stage.stage_difficult;
			}
			MusicInfo music = MusicData.musicList[kvp2.Value.music_id];

			t_parent.Find("MusicButton").GetComponent<Event_MakeEventMusic>().setActive(stageDifficult,music,gameObject);
			
		}
	}
	
	public void onPushPlayMusic(MusicInfo i_music){
		
		// Both stages receive the music id, so whichever one the difficulty selects later plays
		// this music.
		myevent.stage.music_id = i_music.id;
		myevent.ex_stage.music_id = i_music.id;
		
		syori_status = PLAY_AUDIO;	
		playAudioData("Sounds/Bgm/", i_music.mp3_name ,i_music.version);
	}
	
	
	public void onPushDecide(MusicInfo i_music){
		syori_status = PLAY_OTOGAME;	
		myevent.stage.music_id = i_music.id;
		myevent.ex_stage.music_id = i_music.id;
	
		// If the clip is not loaded, music stops and a download starts, and setAudioData then
		// plays it and opens the modal.
		if( !checkPlayAudio( "Sounds/Bgm/",i_music.mp3_name, i_music.version ) ){
			stopMusic();
			getAudioData(i_music.mp3_name, i_music.version );
		}else{
			playAudioData("Sounds/Bgm/", i_music.mp3_name ,i_music.version );
			call_BoosterModal();
		}
	}
	
	
	
	public override void setAudioData(AudioClip i_audio)
	{
		// Reading stage.music_id is enough because onPushDecide wrote the same id into both
		// stages.
		MusicInfo music = MusicData.musicList[myevent.stage.music_id];
		playAudioData("Sounds/Bgm/", music.mp3_name, music.version );
		call_BoosterModal();
	}
	
	
	void call_BoosterModal()
	{
		//スキルブースターモーダル
		InstantiateObjects("Prefabs/9_Booster/","9_SkillBooster_Modal",GameObject.Find("Anchor"));

		StageInfo stg;
		// Difficulty 1 uses the normal stage, and anything else uses the extra stage, matching the
		// stars shown in the list.
		if ( difficult == 1 )
		{
			stg = myevent.stage.toStage();
		}else{
			stg = myevent.ex_stage.toStage();
		}
		SelectStageData.stage_id = 0;
		GameObject.Find("9_SkillBooster_Modal").GetComponent<booster_Controller>().setActive(stg,myband.id,gameObject);
		GameObject.Find("9_SkillBooster_Modal").GetComponent<booster_Controller>().onModal_Appear(false);
	}
	
	public void onBooster_Hide()
	{
		// When the booster modal closes, background music is restored.
		playBGM();
	}
	
	
	
	public void onPushBackButton()
	{
		Messages.DebugLog("LOG");
		playBGM();
		InstantiateObjects("Prefabs/8_EventItems/","822_Event_Rare_Band",transform.parent.gameObject);
		transform.parent.Find("822_Event_Rare_Band").GetComponent<Event_Controller_Tp2_2_band>().weekStr = weekStr;
		transform.parent.Find("822_Event_Rare_Band").GetComponent<Event_Controller_Tp2_2_band>().setActive(difficult,myevent);
		
		onMoveItems_EndMove(transform.parent.Find("822_Event_Rare_Band").gameObject,gameObject);
		endFlg = true;
	}
	
}
