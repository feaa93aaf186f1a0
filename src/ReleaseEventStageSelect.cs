using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The stage select page of an event type: a quest button for each stage of the chosen area that is
/// on show now and whose music the game has, under parentStage (a grid in a clipped panel). The
/// jacket atlas is read first. A chosen stage goes to the page controller, as one of the page's event type.
/// </summary>
public class ReleaseEventStageSelect : ReleaseEventTypePageBase, IEventQuestButton
{
	public UITexture textureEventRankFrame;
	public GameObject parentStage;
	public UIPanel panel;

	protected EventTypeInfo.EVENT_TYPE eventType;
	protected EventInfo eventInfo;
	protected EventTypeInfo eventTypeInfo;
	protected EventBannerInfo eventBannerInfo;
	protected UIAtlas jacketAtlas;

	/// <summary>
	/// Where the stage list starts, put back after the buttons are laid out.
	/// </summary>
	protected Vector3 panelPos;
	protected Vector4 clipRange;

	protected ReleaseEventTypePageController eventReceiver
	{
		get { return sequencer; }
	}

	public override void SetActive(PageSequencerBase in_pageSequencer)
	{
		base.SetActive(in_pageSequencer);
		eventType = sequencer.eventType;
		eventInfo = sequencer.eventInfo;
		eventTypeInfo = sequencer.eventTypeInfo;
		eventBannerInfo = sequencer.eventBannerInfo;
		header_title = eventInfo.event_name;
		panelPos = panel.transform.localPosition;
		clipRange = panel.clipRange;
		getAssetsData("BundlesAndroid/OtherItems/", "JacketAtlas.unity3d", OptionData.i_version);
	}

	public override void setAssetsData(AssetBundle i_asset)
	{
		GameObject atlas = i_asset.Load("icons_Jacket") as GameObject;
		jacketAtlas = atlas.GetComponent<UIAtlas>();
		InitFinished();
	}

	protected virtual void InitFinished()
	{
		CreateStageObjects();
	}

	protected virtual void CreateStageObjects()
	{
		DateTime now = DateTime.Now.Add(UserData.seaver_date_diff);
		EventAreaInfo areaInfo = eventTypeInfo.areaList[sequencer.selectAreaId];
		int buttonIndex = 0;
		foreach (ReleaseEventStageInfo stageInfo in areaInfo.eventStageList.Values)
		{
			if (stageInfo.StageOnDisplay(now) && CheckStageData(stageInfo))
			{
				GameObject buttonObject = InstantiateObjects("Prefabs/2_TourEventItem/ReleaseEvent/Items/", "EventQuestButton", parentStage);
				buttonObject.GetComponent<EventQuestButton>().SetActive(this, eventInfo, buttonIndex, jacketAtlas, eventType, stageInfo, areaInfo);
				buttonIndex++;
			}
		}
		StartCoroutine(GridReposition());
	}

	/// <summary>
	/// A stage is shown only when the game has its music.
	/// </summary>
	protected bool CheckStageData(ReleaseEventStageInfo in_stageInfo)
	{
		return MusicData.musicList.ContainsKey(in_stageInfo.music_id);
	}

	protected virtual IEnumerator GridReposition()
	{
		yield return new WaitForSeconds(0.3f);
		parentStage.GetComponent<UIGrid>().Reposition();
		panel.transform.localPosition = panelPos;
		panel.clipRange = clipRange;
	}

	public void OnQuestSelectButton(StageInfoBase in_selectStage)
	{
		in_selectStage.event_type = (int)eventType;
		sequencer.OnStageSelect(in_selectStage);
	}

	/// <summary>
	/// The quest buttons open their stage's ranking themselves.
	/// </summary>
	public void OnStageRankingButton()
	{
	}

	/// <summary>
	/// The chosen stage is no longer on show.
	/// </summary>
	public void OnStageEnded()
	{
		if (eventInfo.IsEventClose())
		{
			sequencer.OnEventEnded();
		}
		else
		{
			popOKWindow("配信期間が終了しています。");
		}
	}

	/// <summary>
	/// A stage shown has ended its time on show: the stages are read again.
	/// </summary>
	protected void CheckDispStageObjects()
	{
		foreach (EventQuestButton button in parentStage.GetComponentsInChildren<EventQuestButton>())
		{
			if (!button.DispStage())
			{
				OnStageReload();
				return;
			}
		}
	}

	protected virtual void OnStageReload()
	{
		sequencer.OnTopOpenReload();
	}
}
