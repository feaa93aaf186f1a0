/*
 * Sends the quest screen to one of three selection steps: band, chapter or stage. Each setActive
 * overload records the target step and any ids, then calls checkStart. If the user holds more
 * items than UserData.itemMaxCnt, checkStart opens the item-over modal. Otherwise it creates the
 * extra-stage object and hands it this gameObject. The chosen step is only built once
 * EndGetExtraStage calls startMove, so select_move, band_id and quest_id must stay unchanged until
 * then.
 */
using UnityEngine;

public class quest_Controller : RootController
{
	/// <summary>
	/// Step codes stored in select_move. Any other value, including 0 when no setActive ran, falls
	/// to the band-select default in startMove.
	/// </summary>
	private const int SEL_BANDSEL	= 1;
	private const int SEL_CHAPTER	= 2;
	private const int SEL_STAGE		= 3;
	
	//クエストの状態を管理するIntを状態に記録↓
	private int select_move;
	private int band_id;

	private int quest_id;
	
	public int item_cnt_Chapter = 1;		//コマンドアイテム数

	// Use this for initialization
	void Start ()
	{	
	}
	
	//オートスタート用[外部正常選択指定]
	public void setActive()
	{
		select_move = SEL_BANDSEL;
		checkStart();
	}
	
	//オートスタート用[バンド選択番号指定]
	public void setActive(int i_band_id)
	{
		// quest_id is not reset here and keeps whatever an earlier call stored.
		select_move = SEL_CHAPTER;
		band_id = i_band_id;
		checkStart();
	}
	
	//オートスタート用[バンド選択番号,ミュージック選択番号指定]
	public void setActive(int i_band_id, int i_quest_id)
	{
		select_move = SEL_STAGE;
		band_id = i_band_id;
		quest_id = i_quest_id;
		checkStart();
	}
	
	//クエスト開始前にアイテム処理をする必要がでたので
	//とりあえずここに仕込む
	void checkStart ()
	{
		// The test is strict, so a count equal to itemMaxCnt still goes on to the extra-stage
		// step.
		if(UserData.getItem_Count() > UserData.itemMaxCnt){
			check_Call_ItemOverModal();
		}else{
			getExtraStageGift();
		}
	}

	void getExtraStageGift()
	{
		InstantiateObjects("Prefabs/D_ConnectObjects/", "00_GetExtraStage", ObjectManager.Instance.MainAnchor);
		
		// The extra-stage controller is found by object name in the whole scene and gets this
		// gameObject as its caller.
		GameObject.Find("00_GetExtraStage").GetComponent<scene_Controller_GetExtraStage>().getExtraStage(this.gameObject);
	}

	public void EndGetExtraStage()
	{
		// Uses the step and ids stored by the last setActive call.
		startMove();
	}

	//指定された位置へ移動
	void startMove()
	{
		switch(select_move)
		{
		case SEL_BANDSEL :	CallBandSelect();						break;
		case SEL_CHAPTER :	CallQuestSelect(band_id);				break;	//トップに来たらChapter1にしたいから↑
		case SEL_STAGE :	CallStageSelect(band_id, quest_id);		break;
		default : CallBandSelect();
			break;
		}
	}
	
	void CallBandSelect()
	{
		InstantiateObjects("Prefabs/1_QuestItems/", "101_BandSelect", this.gameObject);	//1.バンド選択
        // The child is looked up under this transform by the same name given to
        // InstantiateObjects.
        transform.FindChild( "101_BandSelect" ).GetComponent<training_Controller_1_BandSel>().setActive();
	}
	
	void CallQuestSelect(int i_band_id)
	{
		InstantiateObjects("Prefabs/1_QuestItems/", "102_QuestSelect", this.gameObject);	//2.章選択
       transform.FindChild( "102_QuestSelect" ).GetComponent<training_Controller_2_ChapterSel>().setActive(i_band_id); 
	}
	
	void CallStageSelect(int i_band_id, int i_chapter_id)
	{
		InstantiateObjects("Prefabs/1_QuestItems/", "103_StageSelect", this.gameObject);	//3.ステージ選択
        // quest_id from setActive arrives here as the chapter id.
        transform.FindChild( "103_StageSelect" ).GetComponent<training_Controller_3_StudioSel>().setActive(i_band_id,i_chapter_id);
	}
}
