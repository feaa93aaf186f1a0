/*
 * Runs the tour flow from area to stage to friend selection to the booster panel before a game.
 * Each forward step creates the next screen's object, starts a transition from the previous one
 * and sets the previous controller's endFlg. OnPushBackButton goes back one step according to
 * tourState. friendIsNull records whether the last chosen support had no leader card; while it is
 * set, stage picks skip friend selection and going back from the booster panel returns to stage
 * selection.
 */
using UnityEngine;

public class tour_Controller : RootController
{
	public enum STATE
	{
		AREA,
		STAGE,
		FRIEND,
		GAME_MODAL,
	}
	public GameObject o_active; //表示オブジェクトの現在
	public Scene_Controller_GetTour getTour;
	public tour_Controller_DisplayAreaMap areaMap;
	#region member
	int area_id;
	StageInfoBase stage;
	bool friendIsNull;
	STATE tourState;
	#endregion
	void Start()
	{
	}
	void Update()
	{

		
	}
	public void setActive()
	{
		// Tour data is fetched only when none is loaded yet, and the area screen is created once
		// it arrives.
		if(ObjectManager.Instance.dataManager.tourDat.tourList.Count == 0) {
			getTour.getTourData(setTourDataEnd);
		} else {
			o_active = SetAreaActive();
		}
	}
	void setTourDataEnd() {
		o_active = SetAreaActive();
		
	}
	GameObject SetAreaActive()
	{

		GameObject createItem = MakeObject("Prefabs/1_TourItems/", "11_AreaSelect");
		createItem.GetComponent<TourAreaController>().setActive();
		return createItem;
	}
	
	public void SelectArea(int i_area_id)
	{
		area_id = i_area_id;
		tourState = STATE.STAGE;
		GameObject bef_object = o_active;
		o_active = SetStageActive(i_area_id);
		onMoveItems_StartMove(o_active, bef_object);
		if(bef_object != null) {
			bef_object.GetComponent<common_Controller>().endFlg = true;
		}

	}
	GameObject SetStageActive(int i_area_id)
	{
		GameObject createItem = MakeObject("Prefabs/1_TourItems/", "12_StageSelect");
		createItem.GetComponent<TourStageController>().setActive(i_area_id);
		return createItem;
	}

	public void SelectStage(int area_id, StageInfoBase i_stage)
	{
		if(friendIsNull) {
			// The stage is not stored on this path, because going back from the booster panel then
			// returns to stage selection, which only needs area_id.
			SelectFriend(i_stage,new SupportInfo());
		} else {
			stage = i_stage;
			tourState = STATE.FRIEND;
			GameObject bef_object = o_active;
			o_active = SetFriendActive(area_id, stage);
			onMoveItems_StartMove(o_active, bef_object);
			if(bef_object != null) {
				bef_object.GetComponent<common_Controller>().endFlg = true;
			}
		}
	}
	GameObject SetFriendActive(int area_id, StageInfoBase stage)
	{
		GameObject createItem = MakeObject("Prefabs/1_TourItems/", "13_FriendSel");
		createItem.GetComponent<TourFriendSelectController> ().setActive (stage, area_id);
		return createItem;
	}
	
	public void SelectFriend(StageInfoBase stage, SupportInfo support) {
		// A leader card_id of 0 counts as no friend; leaderCard must not be null.
		if(support.leaderCard.card_id == 0) {
			friendIsNull = true;
		} else {
			friendIsNull = false;
		}
		CallOtoGameModal (stage, support);

	}
	public void CallOtoGameModal(StageInfoBase stage, SupportInfo support) {
		tourState = STATE.GAME_MODAL;
		
			GameObject bef_object = o_active;
			o_active = InstantiateObjects("Prefabs/9_Booster/", "9_SkillBoosterPanel", this.gameObject);
			// The band id comes from the music list entry for the stage's music_id; the panel is
			// parented under this controller.
			o_active.GetComponent<booster_Controller>().setActive(stage, MusicData.musicList[stage.music_id].band_id, support, this.gameObject);
			// Registers OnPushBackButton as the header's back action for the booster panel.
			callBackButton(o_active.GetComponent<common_Controller>().header_title, "OnPushBackButton", true, true);
			onMoveItems_StartMove(o_active, bef_object);
			bef_object.GetComponent<common_Controller>().endFlg = true;
	}

	public void onBooster_Hide() {
		// Only acts when the current screen is the friend selection screen.
		if(o_active.GetComponent<TourFriendSelectController>() != null) {
			o_active.GetComponent<TourFriendSelectController>().BoosterModalHide();
		}
	}
	
	
	#region back

	public void OnPushBackButton()
	{
		switch(tourState) {
		case STATE.AREA:
			// Going back from the area screen does nothing; tourState starts as this enum's
			// default value.
			break;
		case STATE.STAGE:
			tourState = STATE.AREA;
			GameObject bef_object = o_active;
			o_active = SetAreaActive();
			onMoveItems_EndMove(o_active, bef_object);
			bef_object.GetComponent<common_Controller>().endFlg = true;
			break;
		case STATE.FRIEND:
			tourState = STATE.STAGE;
			bef_object = o_active;
			o_active = SetStageActive(area_id);
			onMoveItems_EndMove(o_active, bef_object);
			bef_object.GetComponent<common_Controller>().endFlg = true;
			break;
		case STATE.GAME_MODAL:
			if(friendIsNull) {
				tourState = STATE.STAGE;
				bef_object = o_active;
				o_active = SetStageActive(area_id);
			} else {
				tourState = STATE.FRIEND;
				bef_object = o_active;
				o_active = SetFriendActive(area_id, stage);
			}

			onMoveItems_EndMove(o_active, bef_object);
			bef_object.GetComponent<common_Controller>().endFlg = true;
			break;
		}

	}

	#endregion

}
