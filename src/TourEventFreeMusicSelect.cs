/*
 * Builds the free-stage list for one tour area: a quest button per stage, showing jacket art from
 * a downloaded atlas. The banner comes from the caller's texture or is fetched by URL. SetActive
 * must run first, because the asset callback reads myArea and then builds the list. Choosing a
 * stage goes through a band check. An open band goes straight to the callback with the stage's
 * useStm. A closed band first opens an enroll modal, and myTour carries the chosen stage across
 * that wait.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TourEventFreeMusicSelect : common_Controller {

	public Transform stageGridObj;
	private AreaInfo myArea;
	private Action<int, StageInfoBase> callback;
	private Action callbackGoFriendScene;
	private List<KeyValuePair<int, TourStageInfo>> freeStageList;
	public UITexture myBannerTexture;
	public UIDraggablePanel draggablePanel;
	private UIAtlas jacketAtlas;
	/// <summary>
	/// Stage chosen before an enroll modal opens; endEnrollBand only receives a band id, so this is
	/// how the stage reaches the callback afterwards.
	/// </summary>
	private StageInfoBase myTour;

	public void SetActive(AreaInfo area, UITexture myBannerTexture, Action<int, StageInfoBase> callback, Action callbackGoFriendScene)
	{
		myArea = area;
		this.callback = callback;
		this.callbackGoFriendScene = callbackGoFriendScene;
		// A supplied texture is reused directly; only without one is the banner requested, and
		// that result arrives later in setImageData.
		if(myBannerTexture != null)
		{
			this.myBannerTexture.mainTexture = myBannerTexture.mainTexture;
		}
		else
		{
			GetBannerTexture();
		}
		// setAssetsData is the continuation of this request and is where the stage list actually
		// gets built.
		getAssetsData("BundlesAndroid/OtherItems/", "JacketAtlas.unity3d", OptionData.i_version);
	}

	public override void setAssetsData(AssetBundle i_asset)
	{
		GameObject atlasObj = i_asset.Load("icons_Jacket") as GameObject;
		jacketAtlas = atlasObj.GetComponent<UIAtlas>();
		// Gives the atlas material the TransparentColored shader loaded from Resources before any
		// jacket sprite is drawn.
		jacketAtlas.spriteMaterial.shader = Resources.Load("Shader/TransparentColored") as Shader;
		// Copies the pairs into a new list so sorting does not reorder myArea.stageList itself.
		freeStageList = new List<KeyValuePair<int, TourStageInfo>>(myArea.stageList);
		freeStageList.Sort(CompareKeyValuePairStage);
		CreateStageList();
	}

	private void GetBannerTexture()
	{
		// An empty banner_url means no banner is requested and myBannerTexture stays as it was.
		if(myArea.banner_url.Length > 0)
		{
			getImageData("Images/Event/TopBanner/", myArea.banner_url);
		}
	}

	public override void setImageData(Texture2D img)
	{
		myBannerTexture.mainTexture = img;
	}

	private void CreateStageList()
	{
		int idx = 0;
		foreach(KeyValuePair<int, TourStageInfo> kvp_stage in freeStageList)
		{
			MusicInfo music = MusicData.musicList[kvp_stage.Value.music_id];
			// Writes the title onto the shared TourStageInfo object, so the stage keeps it after
			// this list is gone; music_id must be a key of MusicData.musicList.
			kvp_stage.Value.music_title = music.title;
			GameObject questObj = InstantiateObjects("Prefabs/2_TourEventItem/", "QuestButton", stageGridObj.gameObject);
			CreateQuestOne questOne = questObj.GetComponent<CreateQuestOne>();
			questOne.SetActive(idx, myArea.branch_number, jacketAtlas, kvp_stage.Value, SelectStage, OnPushRanking);
			idx++;
		}
		// Asks the grid to lay out the new buttons now, then again after 0.1 seconds through
		// wait_reposition.
		stageGridObj.gameObject.SendMessage("Reposition", SendMessageOptions.DontRequireReceiver);
		StartCoroutine(wait_reposition(stageGridObj.gameObject, 0.1f));
	}

	private int CompareKeyValuePairStage(KeyValuePair<int, TourStageInfo> kvp_stage1, KeyValuePair<int, TourStageInfo> kvp_stage2)
	{
		// Sorts by descending stage id: comparing ids 3 and 5 returns 5 - 3 = 2, so stage 5 comes
		// first.
		return kvp_stage2.Value.id - kvp_stage1.Value.id;
	}

	private void SelectStage(StageInfoBase stage)
	{
		EnrollBand(stage);
	}

	private void CallBackSelectStage(StageInfoBase stage)
	{
		// stage must be a TourStageInfo, because useStm is read through this cast.
		int useStm = (stage as TourStageInfo).useStm;
		callback(useStm, stage);
	}

	private void OnPushRanking(TourStageInfo stage, string branch_number)
	{
		GameObject rankingObj = InstantiateObjects("Prefabs/1_TourItems/new/", "120_QuestRankingModal", gameObject);
		TourRanking ranking = rankingObj.GetComponent<TourRanking>();
		ranking.SetActive(stage, callbackGoFriendScene);
	}

	private void OnPushEventDetail()
	{
		Messages.DebugLog("OnPushEventDetail");
		GameObject detailObj = InstantiateObjects("Prefabs/2_TourEventItem/", "22_1_EventDetailModal", gameObject);
		TourEventDetailModal detailModal = detailObj.GetComponent<TourEventDetailModal>();
		detailModal.SetActive(myArea.tour_area_text, myBannerTexture.mainTexture as Texture2D);
	}

	private void EnrollBand(StageInfoBase tourStage)
	{
		myTour = tourStage;
		// tourStage.band_id must be a key of BandData.bandList.
		if(BandData.bandList[tourStage.band_id].open_flg)
		{
			CallBackSelectStage(tourStage);
		}
		else
		{
			GameObject enrollObj = InstantiateObjects("Prefabs/D_ConnectObjects/", "00_EnrollBand", gameObject);
			enrollObj.GetComponent<quest_EnrollBandInfo>().setActive(tourStage.band_id, endEnrollBand);
		}
	}

	private void endEnrollBand(int i_band_id)
	{
		CallBackSelectStage(myTour);
	}
}
