/*
 * Steps a training menu from band to music to studio to play, tracking the step in state. It
 * remembers the chosen band and music ids so the back button can rebuild earlier menus with them.
 * Each setActive overload targets one step. If no studio data is loaded yet, the overload spawns a
 * loader and enters that step from the loader's callback. Moving forward or back swaps activeItem
 * through the move helpers and flags the outgoing item with endFlg.
 */
using UnityEngine;

public class trainingController : RootController
{
	public enum TRAINING_STATE
	{
		BAND_SEL,
		MUSIC_SEL,
		STADIO_SEL,
		PLAY_MUSIC,
	}

	public TRAINING_STATE state;

	
	private const string BAND_PREFAB = "11_BandSelect";
	private const string MUSIC_PREFAB = "12_MusicSelect";
	private const string STADIO_PREFAB = "13_StadioSelect";
	/// <summary>
	/// Name of OnPushBackButton, passed to callBackButton when the booster panel opens.
	/// </summary>
	private const string BACK_FUNC_NAME = "OnPushBackButton";
	
	private GameObject activeItem;
	/// <summary>
	/// Kept after selection so OnPushBackButton can reopen music or studio selection for the same
	/// band and music.
	/// </summary>
	private int setBandID;
	private int setMusicID;
	
	// Use this for initialization
	void Start () {
	
	}
	
	public void setActive()
	{
		// An empty studio list triggers a fetch; MakeBandItem then runs only when getStudioData
		// completes, so state stays unchanged until then.
		if(ObjectManager.Instance.dataManager.studioDat.studioList.Count == 0)
		{
			//スタジオ情報を取得完了時にMakeBandItemを呼ぶ
			GameObject connectObj = InstantiateObjects("Prefabs/D_ConnectObjects/", "00_DatStudio", gameObject);
			connectObj.GetComponent<scene_Controller_GetStudio>().tip_flg = tip_flg;
			connectObj.GetComponent<scene_Controller_GetStudio>().getStudioData(MakeBandItem);
		}
		else
		{
			MakeBandItem();
		}
	}
	
	private void MakeBandItem()
	{
		// Only records the step; no menu object is created here.
		state = TRAINING_STATE.BAND_SEL;
	}
	
	public void setActive(int band_id)
	{
		// The band id is stored before the possible fetch, so it is in place when MakeMusicItem
		// runs later.
		setBandID = band_id;
		if(ObjectManager.Instance.dataManager.studioDat.studioList.Count == 0)
		{
			//スタジオ情報を取得完了時にMakeMusicItemを呼ぶ
			GameObject connectObj = InstantiateObjects("Prefabs/D_ConnectObjects/", "00_DatStudio", gameObject);
			connectObj.GetComponent<scene_Controller_GetStudio>().tip_flg = tip_flg;
			connectObj.GetComponent<scene_Controller_GetStudio>().getStudioData(MakeMusicItem);
		}
		else
		{
			MakeMusicItem();
		}
	}
	
	private void MakeMusicItem()
	{
		state = TRAINING_STATE.MUSIC_SEL;
	}
	
	public void setActive(int band_id, int music_id)
	{
		setBandID = band_id;
		setMusicID = music_id;
		if(ObjectManager.Instance.dataManager.studioDat.studioList.Count == 0)
		{
			//スタジオ情報を取得完了時にMakeStudioItemを呼ぶ
			GameObject connectObj = InstantiateObjects("Prefabs/D_ConnectObjects/", "00_DatStudio", gameObject);
			connectObj.GetComponent<scene_Controller_GetStudio>().tip_flg = tip_flg;
			connectObj.GetComponent<scene_Controller_GetStudio>().getStudioData(MakeStudioItem);
		}
		else
		{
			MakeStudioItem();
		}
	}
	
	private void MakeStudioItem()
	{
		state = TRAINING_STATE.STADIO_SEL;
	}
	
	
	// Update is called once per frame
	void Update () {
		checkEnd();
	}
	
	private GameObject SetNextMenu(string menuName)
	{
		return SetNextMenu(menuName, true);
	}
	private GameObject SetNextMenu(string menuName, bool header_flg)
	{
		// Starts a forward move from the current activeItem to a fresh object and sets endFlg on
		// the old one when it exists; the caller must store the result in activeItem.
		GameObject before_item = activeItem;
		GameObject next_item = new GameObject("aa");
		onMoveItems_StartMove(next_item, before_item);
		
		if(before_item != null)
		{
			before_item.GetComponent<common_Controller>().endFlg = true;
		}
		return next_item;
	}
	
	private GameObject SetBackMenu(string menuName)
	{
		return SetBackMenu(menuName, true);
	}
	private GameObject SetBackMenu(string menuName, bool header_flg)
	{
		GameObject before_item = activeItem;
		GameObject next_item = new GameObject("aa");
		// Same as SetNextMenu, but uses the backward move.
		onMoveItems_EndMove(next_item, before_item);
		
		if(before_item != null)
		{
			before_item.GetComponent<common_Controller>().endFlg = true;
		}
		return next_item;
	}
	
	public void SelectBand(int band_id)
	{
		setBandID = band_id;
		// Order matters: the id is stored first, then the menu swaps, then the new menu is set up
		// with it, then state advances.
		activeItem = SetNextMenu(MUSIC_PREFAB);
		activeItem.GetComponent<training_Controller_2_ChapterSel>().setActive(setBandID);
		state = TRAINING_STATE.MUSIC_SEL;
	}
	
	public void SelectMusic(int music_id)
	{
		setMusicID = music_id;
		activeItem = SetNextMenu(STADIO_PREFAB);
		activeItem.GetComponent<training_Controller_3_StudioSel>().setActive(setBandID, setMusicID);
		state = TRAINING_STATE.STADIO_SEL;
	}
	
	public void StartGame(StudioInfo studio)
	{
		// Training starts with an empty SupportInfo.
		CallOtoGameModal(studio, new SupportInfo());
	}
	
	public void CallOtoGameModal(StageInfoBase stage, SupportInfo support)
	{
		state = TRAINING_STATE.PLAY_MUSIC;
		GameObject before_item = activeItem;
		activeItem = InstantiateObjects("Prefabs/9_Booster/", "9_SkillBoosterPanel", gameObject);
		// The band passed to the booster is looked up from the stage's music, so stage.music_id
		// must be a key of MusicData.musicList.
		activeItem.GetComponent<booster_Controller>().setActive(stage, MusicData.musicList[stage.music_id].band_id, support, this.gameObject);
		callBackButton(activeItem.GetComponent<common_Controller>().header_title, BACK_FUNC_NAME, true, true);
		onMoveItems_StartMove(activeItem, before_item);
		// activeItem must already be set before this call, since the previous item is dereferenced
		// here without a null check.
		before_item.GetComponent<common_Controller>().endFlg = true;
	}
	
	public void onBooster_Hide()
	{
	}
	
	public void OnPushBackButton()
	{
		// Steps back exactly one level and restores the stored ids; at BAND_SEL, the first step,
		// nothing happens.
		switch(state)
		{
		case TRAINING_STATE.BAND_SEL:
			break;
		case TRAINING_STATE.MUSIC_SEL:
			activeItem = SetBackMenu(BAND_PREFAB, false);
			activeItem.GetComponent<training_Controller_1_BandSel>().setActive();
			state = TRAINING_STATE.BAND_SEL;
			break;
		case TRAINING_STATE.STADIO_SEL:
			activeItem = SetBackMenu(MUSIC_PREFAB);
			activeItem.GetComponent<training_Controller_2_ChapterSel>().setActive(setBandID);
			state = TRAINING_STATE.MUSIC_SEL;
			break;
		case TRAINING_STATE.PLAY_MUSIC:
			activeItem = SetBackMenu(STADIO_PREFAB);
			activeItem.GetComponent<training_Controller_3_StudioSel>().setActive(setBandID, setMusicID);
			state = TRAINING_STATE.STADIO_SEL;
			break;
		}
		
	}
}
