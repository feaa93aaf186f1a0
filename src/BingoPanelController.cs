/*
 * Root controller for the bingo screens. It fetches sheet data through getBingoData, then creates
 * the main bingo screen and hands it the active sheet. The reward and back buttons swap between
 * the reward and main prefabs through SetNext and SetBack. Each of these creates the new screen,
 * starts the move transition and sets endFlg on the old one. GetLatestBingoInfo stores a callback
 * and fetches the data again; the result waits in afterBingoSheet until the caller reads it with
 * GetLatestBingoSheet and returns it through SetActiveSheet.
 */
using System;
using UnityEngine;

public class BingoPanelController : RootController
{
	private BingoSheetInfo activeSheet;
	
	public GetBingoData getBingoData;
	
	private BingoSheetInfo afterBingoSheet;
	
	private GameObject activeObject;
	/// <summary>
	/// A single slot, overwritten by each GetLatestBingoInfo call and invoked once the fetch ends.
	/// </summary>
	private Action callback;
	
	public void setActive()
	{
		this.GetBingoData();
	}
	
	private void GetBingoData()
	{
		this.getBingoData.SetActive(this.SetBingoSheetEnd);
	}
	
	private void SetBingoSheetEnd(BingoSheetInfo sheetInfo)
	{
		this.activeSheet = sheetInfo;
		this.CreateBingoMain();
	}
	
	private void CreateBingoMain()
	{
		this.activeObject = InstantiateObjects("Prefabs/12_BingoITems/", "13_BingoMain", gameObject);
		
		BingoControllerMain bcm = this.activeObject.GetComponent<BingoControllerMain>();
		
		bcm.SetActive(this.activeSheet);
	}
	
	public void OnPushReward()
	{
		// activeObject is replaced only after SetNext has read the old value as the screen to end.
		this.activeObject = SetNext("14_BingoReward", true);
		BingoReward br = this.activeObject.GetComponent<BingoReward>();
		br.SetActive(this.activeSheet);
	}
	
	public void GetLatestBingoInfo(Action callback)
	{
		this.callback = callback;
		
		this.getBingoData.SetActive(this.GetLatestBingoInfoEnd);
	}
	
	private void GetLatestBingoInfoEnd(BingoSheetInfo afterBingoSheet)
	{			
		this.afterBingoSheet = afterBingoSheet;
		this.callback();
	}
	
	public BingoSheetInfo GetLatestBingoSheet()
	{
		return this.afterBingoSheet;
	}
	
	public void SetActiveSheet(BingoSheetInfo sheet)
	{
		this.activeSheet = sheet;
	}
	
	private GameObject SetNext(string prefabName, bool header_flg)
	{
		GameObject now_obj = this.activeObject;
		GameObject next_sce = this.InstantiateObjects("Prefabs/12_BingoITems/", prefabName, gameObject);
		
		this.onMoveItems_StartMove(next_sce, now_obj);
		
		if(now_obj != null) now_obj.GetComponent<common_Controller>().endFlg = true;
		
		// The header takes the new screen's title, and the back button is wired by method name to
		// OnPushBackButton.
		callBackButton(next_sce.GetComponent<common_Controller>().header_title, "OnPushBackButton", header_flg, true);
		
		return next_sce;
	}
	
	private GameObject SetBack(string prefabName, bool header_flg)
	{
		GameObject now_obj = this.activeObject;
		GameObject back_obj = this.InstantiateObjects("Prefabs/12_BingoITems/", prefabName, gameObject);
		
		this.onMoveItems_EndMove(back_obj, now_obj);
		
		if(now_obj != null) now_obj.GetComponent<common_Controller>().endFlg = true;
		
		return back_obj;
	}
	

	
	void OnPushBackButton()
	{
		// The main screen is rebuilt from activeSheet, which SetActiveSheet keeps current after a
		// reload.
		this.activeObject = this.SetBack("13_BingoMain", false);
		
		BingoControllerMain bcm = this.activeObject.GetComponent<BingoControllerMain>();
		
		bcm.SetActive(this.activeSheet);
	}
	
	public void SceneChange(int sceneNum)
	{
		scene_Controller scon = ObjectManager.Instance.sceneCon;
		
		Messages.DebugLog("SceneChange");
		
		Messages.DebugLog("sceneNum = " + sceneNum);
		
		// The listed panels and -1 return without moving; any other number is cast to ACTIVE_PANEL
		// and passed to setPanelMove.
		switch(sceneNum)
		{
		case (int)scene_Controller.ACTIVE_PANEL.P_HELP:
		case (int)scene_Controller.ACTIVE_PANEL.P_UPDATE:
		case (int)scene_Controller.ACTIVE_PANEL.P_TERMS:
		case (int)scene_Controller.ACTIVE_PANEL.P_GACHA_EXEC:
		case -1:
		case (int)scene_Controller.ACTIVE_PANEL.P_BINGO:
			Messages.DebugLog("number error return");
			return;
		}
		
		Messages.DebugLog("(scene_Controller.ACTIVE_PANEL)sceneNum = " 
			+ (scene_Controller.ACTIVE_PANEL)sceneNum);
		
		scon.setPanelMove((scene_Controller.ACTIVE_PANEL)sceneNum);
	}
}
