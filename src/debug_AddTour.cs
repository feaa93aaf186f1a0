/*
 * On click, loads the tour master and collects its stages by id, then loads tour progress.
 * Starting from the stage given by GetMaxStage, it submits a fixed perfect result for that stage
 * and then for each following stage in turn. Each GetResult reply advances along next_id and calls
 * SetResult again. AllEnd reloads tour data and clears the busy flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class debug_AddTour : common_Controller {
    
	/// <summary>
	/// Set once the master request is sent and cleared only in AllEnd, so clicks in between are
	/// ignored.
	/// </summary>
	private bool nowConnecting;
	private Dictionary<int, TourStageInfo> stageList;
	/// <summary>
	/// Caps the chained submissions: nowIndex runs from 1 to 20 after the first result, so at most
	/// 21 results are sent.
	/// </summary>
	private int maxIndex=20;
	private int nowIndex;

	private int nowStageID;
	private GameObject result;
	void OnClick(){
		if(!nowConnecting){
			ConnectContainer connectContainer	   = new ConnectContainer();
			connectContainer.url				   = Def.URL_GET_TOUR_MASTER;
			connectContainer.key_value.Add("area_type",1);
			connectContainer.SuccessedCallBack     = GetTourMaster;
			connectContainer.ConnectErrorCallBack  = checkReTry;
			getJsonMasterData(102 ,connectContainer);
			nowConnecting=true;
		}
	}
	private void GetTourMaster(object i_json){

		int createCnt = 0;
		stageList=new Dictionary<int, TourStageInfo>();

		List<AreaInfo> areaList=new List<AreaInfo>();
		// The master may arrive as a list or as an object keyed by id, and either form feeds each
		// entry to AddTourStage.
		if (i_json.GetType()==typeof(List<object>)){
			foreach (Dictionary<string, object> info in i_json as List<object>){
				AddTourStage(info);
				
			}
		}else{
			foreach (KeyValuePair<string, object> info in i_json as Dictionary<string, object>){
				Dictionary<string, object> tour  = info.Value as Dictionary<string, object>;
				AddTourStage(tour);
			}
		}
		foreach(AreaInfo area in areaList){

			foreach(KeyValuePair<int, TourStageInfo> stageItem in area.stageList){
				Messages.DebugLog("ADD:"+stageItem.Value.id);
				if(!stageList.ContainsKey(stageItem.Value.id)){

					stageList.Add(stageItem.Key,stageItem.Value);
				}
			}
		}

		Messages.DebugLog("===========================================");
		Messages.DebugLog("--- Count;"+stageList.Count);

		GameObject temp = InstantiateObjects(Def.PATH_D_CONNECT_OBJECTS, Def.PX_D_DAT_TOUR, gameObject);
		temp.GetComponent<Scene_Controller_GetTour>().tip_flg=tip_flg;
		temp.GetComponent<Scene_Controller_GetTour>().getTourData(SetTourList);
	}

	private void AddTourStage(Dictionary<string, object> i_tour){

		if(i_tour.ContainsKey("tour_stage")){
			List<object> ObjectList	= i_tour["tour_stage"] as List<object>;
			// stageList.Add throws if a stage id appears twice in the master.
			foreach (Dictionary<string, object> obj in ObjectList){
				TourStageInfo createObj=new TourStageInfo();
				createObj.setStageOneByMaster(obj);
				stageList.Add(createObj.id,createObj);
			}
		}
	}

	private void SetTourList(){
		TourStageInfo maxStage	= ObjectManager.Instance.dataManager.tourDat.GetMaxStage();

		// The chain starts at GetMaxStage's id, which must be a key in the stageList built from
		// the master.
		nowStageID 	= maxStage.id;
		nowIndex	= 0;
		Messages.DebugLog("nowStage:"+nowStageID);
		SetResult(stageList[nowStageID]);
	}

	private void SetResult(TourStageInfo stage){

		OtoStageResult stageResult = new OtoStageResult();
		stageResult.BgmName = "BGM Name";
		stageResult.IsPerfectCombo = true;
		stageResult.NumGreatPerformance = 224;
		stageResult.NumGoodPerformance = 0;
		stageResult.NumBadPerformance = 0;
		stageResult.NumMissed = 0;
		stageResult.NumMaxCombo = 224;
		stageResult.Rank = OtoStageResult.RANK.B;
		stageResult.NumReceivedGift = 3;

		int score	= 1234567;
		stageResult.ScoreBase = score;

		
		stageResult.StageGivenUp = false;
		stageResult.BossDefeated = true;
		stageResult.StageCleared = true;
		
		bool fullCombo=false;
		bool masterCombo=false;
		if (stageResult.IsPerfectCombo){
			fullCombo=true;
			// The bonus is first set to the full-combo value and then overwritten by the
			// master-combo value when there are no Good hits, as with these fixed numbers.
			stageResult.BonusScore = gameConfig .FULL_COMBO_BONUS;
			// Master Combo 判定
			if (stageResult.NumGoodPerformance == 0) {
				masterCombo=true;
				stageResult.BonusScore = gameConfig .MASTER_COMBO_BONUS;
			}
		}else{
			stageResult.BonusScore = 0;
		}
		
		// The band is looked up through the stage's music id so it can be sent along with the
		// result.
		int bandID		= MusicData.musicList[stage.music_id].band_id;
		BandInfo band	= BandData.bandList[bandID];
		result = new GameObject("result");
		result.AddComponent<ResultSendResultInfo>();
		result.GetComponent<ResultSendResultInfo>().sendResult(stageResult,stageResult.Score, stage,band,GetResult);
	}

	private void GetResult(ResultInfo result){
		// A next_id of 0 ends the chain; so does nowIndex reaching 21, even if stages remain.
		int nextStage 	= stageList[nowStageID].next_id;
		nowStageID=nextStage;
		nowIndex++;
		if(nextStage!=0 && nowIndex<=maxIndex){
			Messages.DebugLog("now:"+nowIndex+",stage:"+nowStageID);
			SetResult(stageList[nowStageID]);
		}else{
			AllEnd();
		}
	}

	private void AllEnd(){
		nowConnecting=false;
		// Requests tour data again, this time with no completion callback.
		GameObject temp = InstantiateObjects(Def.PATH_D_CONNECT_OBJECTS, Def.PX_D_DAT_TOUR, gameObject);
		temp.GetComponent<Scene_Controller_GetTour>().tip_flg=tip_flg;
		temp.GetComponent<Scene_Controller_GetTour>().getTourData(null);
	}
}
