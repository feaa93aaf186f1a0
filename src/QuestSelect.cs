/*
 * Builds the stage-selection list for one tour area. SetActive stores the area and callbacks, sets
 * the title and the tutorial lock, then requests the jacket atlas bundle. setAssetsData receives
 * the loaded bundle, copies the area's stages, sorts them newest first, numbers them and creates
 * one quest button for each. Stage picks go up through the stored callback, and ranking pushes
 * open a ranking modal that gets the friend-scene callback.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// クエスト選択画面の処理
/// </summary>
public class QuestSelect : common_Controller
{
	public Transform stageGridObj;
	public UILabel areaTitleLabel;

	private AreaInfo myArea;
	private UIAtlas jacketAtlas;

	private Action<StageInfoBase> callback;
	private Action callbackGoFriendScene;

	private List<KeyValuePair<int, TourStageInfo>> tourStageList;

	public GameObject tutorialItem;
	public UIDraggablePanel draggablePanel;
	
	public void SetActive(AreaInfo area, Action<StageInfoBase> callback, Action callbackGoFriendScene)
	{
		myArea = area;

		this.callback = callback;
		this.callbackGoFriendScene = callbackGoFriendScene;

		areaTitleLabel.text = this.myArea.tour_area_name;

		//チュートリアル中はスライドできないでもらってチュートリアル表示する
		if (!gameConfig.endTutorialMode) {
			// While the tutorial is unfinished, dragging the list is disabled and the tutorial
			// item is shown instead.
			draggablePanel.enabled = false;
			tutorialItem.SetActive (true);
				} else {
			draggablePanel.enabled = true;
			tutorialItem.SetActive (false);
				}
		getAssetsData ("BundlesAndroid/OtherItems/", "JacketAtlas.unity3d", OptionData.i_version);
	}
	public override void setAssetsData(AssetBundle i_asset)
	{
		GameObject jacket = i_asset.Load("icons_Jacket") as GameObject;
		jacketAtlas = jacket.GetComponent<UIAtlas>();
		jacketAtlas.spriteMaterial.shader = Resources.Load("Shader/TransparentColored") as Shader;
		// Copies the stage dictionary into a list so it can be sorted; myArea must already be set
		// by SetActive.
		tourStageList = new List<KeyValuePair<int, TourStageInfo>>(myArea.stageList);
		tourStageList.Sort(CompareKeyValuePairStage);
		SetBranchNumber();
		CreateStageList();
	}
	
	void CreateStageList()
	{
		int bgIdx = 0;
		foreach (KeyValuePair<int, TourStageInfo> kvp_stage in tourStageList)
		{
			GameObject questButton = InstantiateObjects("Prefabs/1_TourItems/new/", "QuestButton", stageGridObj.gameObject);
			
			CreateQuestOne createQuestButton = questButton.GetComponent<CreateQuestOne>();
			createQuestButton.SetActive(bgIdx, myArea.branch_number, jacketAtlas, kvp_stage.Value, SelectStage, OnPushRanking);
			
			bgIdx++;
		}
		//新しすぎて巨大化したバナーを戻すため、グリッドをリポジションしてみる
		stageGridObj.gameObject.SendMessage("Reposition", SendMessageOptions.DontRequireReceiver);
		// The grid is repositioned once right away and once more after a 0.1 second wait.
		StartCoroutine(wait_reposition(stageGridObj.gameObject, 0.1f));
	}
	
	/// <summary>
	/// ステージの新しさ比較
	/// </summary>
	int CompareKeyValuePairStage(KeyValuePair<int, TourStageInfo> kvp_stage1, KeyValuePair<int, TourStageInfo> kvp_stage2)
	{
		// Sorts by id in descending order, so higher ids come first; e.g. ids 1, 5, 3 sort to 5,
		// 3, 1.
		return kvp_stage2.Value.id - kvp_stage1.Value.id;
	}
	
	/// <summary>
	/// 枝番の設定
	/// </summary>
	void SetBranchNumber()
	{
		for( int idx=  tourStageList.Count - 1; idx >= 0; idx--)
		{
			// Runs on the sorted list, so the first (highest id) entry gets Count and the last
			// gets 1; with ids 5, 3, 1 the branch numbers become 3, 2, 1.
			tourStageList[idx].Value.branch_number = tourStageList.Count - idx;
		}
	}
	/// <summary>
	/// ステージを選択したとき、親に通知し
	/// </summary>
	void SelectStage(StageInfoBase stage)
	{
		callback(stage);
	}
	
	void OnPushRanking(TourStageInfo stage, string branch_number)
	{
		GameObject rankingModal = InstantiateObjects("Prefabs/1_TourItems/new/", "120_QuestRankingModal", this.gameObject);
		TourRanking tourRanking = rankingModal.GetComponent<TourRanking>();
		tourRanking.SetActive(stage, callbackGoFriendScene);
	}
}
