/*
 * Runs the band training menu as a chain of screens: band select, then studio select, then music
 * select, then the training start panel, with side branches for evolution and play-style change.
 * Every setActive overload first sets the state and any preselected band, stage or music. It then
 * starts the load chain GetStudioList, GetTrainingData, GetEndTrainingData, GetMusicGradeList.
 * FinishGetMusicGradeList reads the stored state to decide which screen to open. activeObject
 * holds the current screen, and SetNextMenu and SetBackMenu slide it out while the new one slides
 * in. OnPushBackButton uses the same state to rebuild the previous screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class BandController_Training : RootController
{
	private const string BAND_TRAINING_PATH = "1_Training/";
	private const string BAND_EVOLUTION_PATH = "2_Evolution/";
	private const string BAND_DETAIL_PATH = "3_BandDetail/";

	private const string BACK_FUNC_NAME = "OnPushBackButton";

	private const string TRAINING_BAND_SELECT = "11_BandSelect";
	private const string TRAINING_STUDIO_SELECT = "12_StudioSelect";
	private const string TRAINING_MUSIC_SELECT = "13_MusicSelect";
	private const string TRAINING_START = "14_Start";

	private const string BAND_EVOLV = "21_EvolutionTop";
	private const string BAND_CHANGE_PLAYSTYLE = "13_BandStyleChange";

	private const string BAND_DETAIL_PREFAB = "123_BandDetail";

	/// <summary>
	/// Current step of the flow. OnPushBackButton maps each value to the screen one step back.
	/// </summary>
	private enum TRAINING_STATE
	{
		BAND_SELECT = 0,
		STUDIO_SELECT = 1,
		MUSIC_SELECT = 2,
		TRAINING_START = 3,
		EVOLUTION = 4,
		PLAY_STYLE_CHANGE = 5
	}

	/// <summary>
	/// Set before loading starts so that FinishGetMusicGradeList knows which screen to open once
	/// all data has arrived.
	/// </summary>
	private TRAINING_STATE state;
	/// <summary>
	/// The screen now shown. SetNextMenu and SetBackMenu treat it as the outgoing screen and
	/// replace it with the one they return.
	/// </summary>
	private GameObject activeObject;

	private BandInfo myBand;

	private StudioInfo myStudio;
	/// <summary>
	/// Stage id handed to the three-argument setActive. It is looked up in the studio list only
	/// after loading finishes.
	/// </summary>
	private int reserveStageID;

	private MusicInfo myMusic;

	public GetTrainingData getTrainingData;

	public GetMusicGradeData getMusicGrade;

	/// <summary>
	/// Keyed by band id. SelectStudio, SelectMusic and the back button index it with myBand.id, so
	/// the loaded data needs an entry for the chosen band.
	/// </summary>
	private Dictionary<int, TrainingBandInfo> userTrainingData = new Dictionary<int, TrainingBandInfo>();


	/// <summary>
	/// Default entry: opens the band list once the data has loaded.
	/// </summary>
	public void setActive()
	{
		callBackButton(header_title, BACK_FUNC_NAME, true, true);
		state = TRAINING_STATE.BAND_SELECT;
		ObjectManager.Instance.sceneCon.changeRotateBG();
		GetStudioList();
	}


	/// <summary>
	/// Entry with a band already picked: skips the band list and opens studio select for that band.
	/// </summary>
	public void setActive(int band_id)
	{
		state = TRAINING_STATE.STUDIO_SELECT;
		myBand = BandData.bandList [band_id];
		callBackButton(header_title, BACK_FUNC_NAME, true, true);
		ObjectManager.Instance.sceneCon.changeRotateBG();
		GetStudioList();
	}

	/// <summary>
	/// Entry that resumes at the training start panel. If the stage id is not in the loaded studio
	/// list, FinishGetMusicGradeList falls back to studio select for the band.
	/// </summary>
	public void setActive(int band_id, StageInfoBase stage, int music_id)
	{
		state = TRAINING_STATE.TRAINING_START;
		myBand = BandData.bandList [band_id];
		reserveStageID = stage.id;
		myMusic = MusicData.musicList [music_id];
		callBackButton(header_title, BACK_FUNC_NAME, true, true);
		GetStudioList();
	}


	/// <summary>
	/// Downloads the studio list only when the cached one is empty. GetTrainingData is passed as
	/// the completion callback so the chain continues either way.
	/// </summary>
	private void GetStudioList()
	{
		if (ObjectManager.Instance.dataManager.studioDat.studioList.Count == 0) {
			GameObject studioObject =  InstantiateObjects("Prefabs/D_ConnectObjects/", "00_DatStudio", base.gameObject);
			studioObject.GetComponent<scene_Controller_GetStudio>().tip_flg = this.tip_flg;

			studioObject.GetComponent<scene_Controller_GetStudio>().getStudioData(GetTrainingData);
		} else {
			GetTrainingData();
		}
	}

	/// <summary>
	/// Creates the training-data holder object the first time only and reuses it on later calls.
	/// </summary>
	private void GetTrainingData()
	{
		if (this.getTrainingData == null) {
			GameObject getCharaPrefab = new GameObject("getTrainingData");
			this.getTrainingData = getCharaPrefab.AddComponent<GetTrainingData>();
		}

		this.getTrainingData.GetUserTrainingData(GetEndTrainingData);
	}

	private void GetEndTrainingData(Dictionary<int, TrainingBandInfo> userTrainingData)
	{
		this.userTrainingData = userTrainingData;
		GetMusicGradeList();
	}


	/// <summary>
	/// getMusicGrade is a public field used without a null check, so it must be assigned before the
	/// chain reaches this step.
	/// </summary>
	private void GetMusicGradeList()
	{
		getMusicGrade.GetMusicGrade(FinishGetMusicGradeList);
	}

	/// <summary>
	/// Example: setActive(3, stage with id 7, music 12) when the studio list has no key 7 calls
	/// SelectBand, so the user lands on studio select for band 3 instead of the start panel.
	/// </summary>
	private void FinishGetMusicGradeList()
	{
		switch(state)
		{
		case TRAINING_STATE.STUDIO_SELECT:
			SelectBand(myBand);
			break;
		case TRAINING_STATE.TRAINING_START:
			Dictionary<int, StudioInfo> studio_list = ObjectManager.Instance.dataManager.studioDat.studioList;
			if (studio_list.ContainsKey(reserveStageID)) {
				myStudio = studio_list[reserveStageID];
				SelectMusic(myMusic);
			} else {
				SelectBand(myBand);
			}
			break;
		default:
			CreateBandSelect();
			break;
		}
	}


	private void CreateBandSelect()
	{
		// Built directly instead of through SetNextMenu, because there is no earlier screen to
		// slide out.
		activeObject = InstantiateObjects("Prefabs/2_BandItems/" + BAND_TRAINING_PATH, TRAINING_BAND_SELECT, base.gameObject);
		onMoveItem_Start(activeObject);
		activeObject.GetComponent<TrainingBandSelectRolling>().SetActive(SelectBand, SelectEvolution, SelectPlayStyleChange);
	}


	//バンドの選択
	private void SelectBand(BandInfo selectBand)
	{
		myBand = selectBand;
		state = TRAINING_STATE.STUDIO_SELECT;
		activeObject = SetNextMenu(BAND_TRAINING_PATH, TRAINING_STUDIO_SELECT,true);
		activeObject.GetComponent<TrainingStudioSelect>().SetActive(myBand, SelectEvolution, SelectStudio);
	}

	//スタジオの選択
	private void SelectStudio(StudioInfo studio)
	{
		myStudio = studio;
		// Training fixes stage_soul at 1000 on the chosen StudioInfo, whatever value it arrived
		// with.
		myStudio.stage_soul = 1000;
		state = TRAINING_STATE.MUSIC_SELECT;
		activeObject = SetNextMenu(BAND_TRAINING_PATH, TRAINING_MUSIC_SELECT, true);
		activeObject.GetComponent<TrainingMusicSelect>().SetActive(myBand, myStudio, userTrainingData[myBand.id ].musicList, SelectMusic);
	}

	//楽曲の選択
	private void SelectMusic(MusicInfo music)
	{
		// Turns the chosen studio into a training stage config, stamping music id, stage type, a
		// beat speed of 1.0 and the band's zokusei_id as attribute. The start panel is
		// instantiated without touching state or activeObject.
		myMusic = music;
		myStudio.music_id = myMusic.id;
		myStudio.stage_type = StageInfoBase.STAGE_TYPE.TRAINING;
		myStudio.beat_speed = 1.0f;
		myStudio.attribute = myBand.zokusei_id;
		GameObject trainingObject = InstantiateObjects("Prefabs/2_BandItems/" + BAND_TRAINING_PATH, TRAINING_START, base.gameObject);
		// Highest difficulty recorded for this band and song. It needs entries for both myBand.id
		// and myMusic.id.
		int maxGrade = userTrainingData[myBand.id ].musicList[myMusic.id ].max_difficult;
		trainingObject.GetComponent<TrainingStart>().SetActive(myBand, myStudio, myMusic, maxGrade);
	}


	//進化合成選択
	private void SelectEvolution(BandInfo band)
	{
		state = TRAINING_STATE.EVOLUTION;
		activeObject = SetNextMenu(BAND_EVOLUTION_PATH, BAND_EVOLV, true);
		activeObject.GetComponent<BandEvolvController>().SetActive(band);
	}


	//バンド見た目選択
	private void SelectPlayStyleChange(BandInfo band)
	{
		state = TRAINING_STATE.PLAY_STYLE_CHANGE;
		activeObject = SetNextMenu(BAND_DETAIL_PATH, BAND_CHANGE_PLAYSTYLE, true);
		activeObject.GetComponent<BandChangePlayStyle>().SetActive(band);
	}


	//次のメニュー画面を作る
	private GameObject SetNextMenu(string additionalPath, string prefabName, bool header_flg)
	{
		GameObject preActive = activeObject;
		GameObject nextObject = InstantiateObjects("Prefabs/2_BandItems/" + additionalPath, prefabName, base.gameObject);
		onMoveItems_StartMove(nextObject, preActive);
		if (preActive != null) {
			preActive.GetComponent<common_Controller>().endFlg = true;
		}
		callBackButton(nextObject.GetComponent<common_Controller>().header_title, BACK_FUNC_NAME, header_flg, true);
		return nextObject;
	}


	//前のメニュー画面に戻る
	private GameObject SetBackMenu(string additionalPath, string prefabName, bool header_flg)
	{
		GameObject preActive = activeObject;
		GameObject nextObject = InstantiateObjects("Prefabs/2_BandItems/" + additionalPath, prefabName, base.gameObject);
		onMoveItems_EndMove(nextObject, preActive);
		if (preActive != null) {
			preActive.GetComponent<common_Controller>().endFlg = true;
		}
		callBackButton(nextObject.GetComponent<common_Controller>().header_title, BACK_FUNC_NAME, header_flg, true);
		return nextObject;
	}


	//backボタン
	public void OnPushBackButton()
	{
		switch(state)
		{
		case TRAINING_STATE.BAND_SELECT:
			ObjectManager.Instance.sceneCon.onPushPanelHome();
			break;
		case TRAINING_STATE.STUDIO_SELECT:
		case TRAINING_STATE.EVOLUTION:
		case TRAINING_STATE.PLAY_STYLE_CHANGE:
			state = TRAINING_STATE.BAND_SELECT;
			activeObject = SetBackMenu(BAND_TRAINING_PATH, TRAINING_BAND_SELECT,true);
			activeObject.GetComponent<TrainingBandSelectRolling>().SetActive(SelectBand, SelectEvolution, SelectPlayStyleChange);
			break;
		case TRAINING_STATE.MUSIC_SELECT:
			state = TRAINING_STATE.STUDIO_SELECT;
			activeObject = SetBackMenu(BAND_TRAINING_PATH, TRAINING_STUDIO_SELECT, true);
			activeObject.GetComponent<TrainingStudioSelect>().SetActive(myBand, SelectEvolution, SelectStudio);
			break;
		case TRAINING_STATE.TRAINING_START:
			state = TRAINING_STATE.MUSIC_SELECT;
			activeObject = SetBackMenu(BAND_TRAINING_PATH, TRAINING_MUSIC_SELECT, true);
			activeObject.GetComponent<TrainingMusicSelect>().SetActive(myBand, myStudio, userTrainingData[myBand.id ].musicList, SelectMusic);
			break;
		default:
			break;
		}
	}
}
