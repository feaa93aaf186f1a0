/*
 * Sets up the studio choice for a chosen band and song. It fills the header, lists every studio as
 * an item, and then waits one second before playing the song; that second is counted only once the
 * screen has stopped moving and no tutorial holds it. A studio that is tapped is kept until the OK
 * answer, which makes it a training stage with this song, beat speed 1 and the band's attribute.
 * The step saved under T_QUEST decides which tutorial state moves on.
 */
using UnityEngine;

using System.Collections.Generic;

public class training_Controller_3_StudioSel : common_Controller
{
	/// <summary>
	/// These mark which tutorial window is open, so that EndTutorialEvent knows which step to save.
	/// </summary>
	private const int CALL_QUEST = 1;
	private const int CALL_BOSS	= 2;

	private List<StudioInfo> _studioList;

	public int band_id;
	public int music_id;
	public int studio_id;
	private ChallengeInfo[] challengs;
	
	public Transform header;
	public Transform stagioRoot;
    public training_Make_1_BandInfoBandSel bandInfo;

	public UILabel Label_musicName;


	private	bool	tutorial_flg = false;		//チュートリアル中に動かなくする



    //ソロプレイ用##########################
	private bool getReady_flg = false;
	private bool getaudio_flg = false;
	private float get_audio_keika_time = 0;

	private int call_tutorial_status = 0;		//どのチュートリアルを呼んでいるか
    //ソロプレイ用##########################


	public GameObject studio_prfb;

	public UICheckbox CheckboxOnTap;
	public UISlider speedSlider;

	private StudioInfo sendStudio;
	
	
	// Use this for initialization
	void Start ()
	{		
		if(speedSlider)
		{
			// The slider starts from the saved GAMESPEED, or from 0.5 if none is saved.
			speedSlider.sliderValue = PlayerPrefs.GetFloat("GAMESPEED", 0.5f);
		}
	}

	/**
	 * 更新処理
	 */
	void Update ()
	{
		checkEnd();
		
		// setActive sets getaudio_flg. The one-second count runs only while no tutorial holds the
		// screen and this object is not moving.
		if(getaudio_flg && !tutorial_flg && !GetComponent<common_MoveItem>().move_Flg)
		{
			if(get_audio_keika_time < 1.0f)	//1秒間おいて音データを取りに行く
			{
				get_audio_keika_time += Time.deltaTime;
			}
			else
			{
				// Clearing getaudio_flg stops any repeat until the next setActive; getReady_flg
				// marks that playback has been started.
				playAudioData("Sounds/Bgm/", MusicData.musicList[music_id].mp3_name, MusicData.musicList[music_id].version);
				getaudio_flg = false;
				getReady_flg = true;			//音データが取れた判定
				Resources.UnloadUnusedAssets();
			}
		}
		
	}

	/* =====================================
	 * クエスト選択
	 * =====================================*/
	
	/*
	 * クエスト選択の初期化
	 */
	public void setActive(int i_band_id, int i_music_id)
	{
		// Select the studio that has the highest id.
		studio_id = ObjectManager.Instance.dataManager.studioDat.GetMaxStudioId();
		setActive(i_band_id, i_music_id, studio_id);
	}
	
	public void setActive(int i_band_id, int i_music_id, int i_studio_id)
	{
		callBackButton();

		_studioList = new List<StudioInfo>();
		// Studios are listed in the dictionary's enumeration order, and setStudioInfo tells each
		// item whether it is first or last.
		foreach(var pair in ObjectManager.Instance.dataManager.studioDat.studioList)
		{
			_studioList.Add(pair.Value);
		}

		band_id = i_band_id;
		music_id = i_music_id;
		studio_id = i_studio_id;
		

		setHeaderInfo();
		setStudioInfo(_studioList);
		setTutrial_stageSelect();				//チュートリアル チェック

		// The audio wait is reset last, so the one-second count starts fresh with each setActive.
		getReady_flg = false;
		getaudio_flg = true;
		get_audio_keika_time = 0;
	}
	
	/*
	 * ヘッダー情報をセットする
	 */
	private void setHeaderInfo()
	{
		bandInfo.SetBandInfo(BandData.bandList[band_id]);

		Label_musicName.text = MusicData.musicList[music_id].title;

		header.FindChild("jacket/jacket1/sprite").GetComponent<UISprite>().spriteName = MusicData.musicList[music_id].jacket_name;
		header.FindChild("jacket/jacket2/sprite").GetComponent<UISprite>().spriteName = MusicData.musicList[music_id].jacket_name;
	}
	
	/*
	 * スタジオ情報をセットする
	 */
	private void setStudioInfo(List<StudioInfo> i_studioList)
	{
		for(int i = 0; i < i_studioList.Count; i++)
		{

			GameObject obj = (GameObject)Instantiate(studio_prfb);
			setParent_Object(stagioRoot,obj.transform);
			
			obj.GetComponent<training_Make_3_StudioItem>().setActive(i_studioList[i], this, i == 0, i == (i_studioList.Count - 1));
		}
	}
	
	public void onPushBackButton()
	{
		playBGM();
	}

	void OnDestroy( ) {
	}
	
	/*
	 * スタジオボタンを押した時
	 */
	public void onPushDecideStudio(StudioInfo i_studio)
	{
		sendStudio = (i_studio);
	}

	public override void recvOK_Message()
	{
		// sendStudio comes from onPushDecideStudio, which has to run before OK is answered.
		callSkillBooster(sendStudio);
	}
	public override void recvNG_Message()
	{
	}

	void callSkillBooster(StudioInfo i_studio)
	{
		i_studio.stage_type = StageInfoBase.STAGE_TYPE.TRAINING;
		i_studio.music_id = music_id;
		i_studio.beat_speed = 1f;
		i_studio.attribute = BandData.bandList[band_id].zokusei_id;
	}
	
	public void onBooster_Hide()
	{
	}



	/**
	 * チュートリアル
	 */
	//ステージ選択に来たらチュートリアルスタート
	void setTutrial_stageSelect()
	{
		int tutrial_count = PlayerPrefs.GetInt("T_QUEST", 0);
		
		// At step 2 the flag is set and cleared at once: EndMovieEvent saves step 3, so the screen
		// is not held.
		if(tutrial_count == 2)					//スタジオ選択チュートリアル
		{
			tutorial_flg = true;
			EndMovieEvent();
		}
	}

	void EndMovieEvent()	//終了時
	{
		PlayerPrefs.SetInt("T_QUEST", 3);		//次は曲選択にいく
		tutorial_flg = false;
	}

	//スタジオ選択チュートリアル
	void setTutrial_Quest()
	{
		int tutrial_count = PlayerPrefs.GetInt("T_QUEST", 0);

		if(tutrial_count == 0)					//スタジオ選択チュートリアル
		{
			callTutorialModal_Quest();				//★Chapter1 の1回目★
		}
	}

	public void callTutorialModal_Quest()
	{
		call_tutorial_status = CALL_QUEST;
		EndTutorialEvent();
	}

	//ボス選択チュートリアル
	void setTutrial_Boss()
	{
	}
	
	public void callTutorialModal_Boss()
	{
		call_tutorial_status = CALL_BOSS;
		GameObject tutorial	= InstantiateObjects("Prefabs/TutrialItems/", "TutorialModal_Boss", ObjectManager.Instance.MainAnchor);
		// The modal calls EndTutorialEvent once its last page is closed; the boss case saves
		// nothing.
		tutorial.GetComponent<tutrial_ModalController>().setActive(EndTutorialEvent);
	}
	
	public void EndTutorialEvent()
	{
		switch(call_tutorial_status)		//終了してよし！
		{
		// The quest tutorial saves step 1 to T_QUEST.
		case CALL_QUEST:	PlayerPrefs.SetInt("T_QUEST", 1);	break;
		case CALL_BOSS:		break;
		}
	}
	
	public void checkTutorial()
	{
	}
}
