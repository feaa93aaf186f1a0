using UnityEngine;

/// <summary>
/// The last page before a tour play: the chosen stage and support, the deck to play with (its soul
/// for the stage's attribute shown), the friend mark for a friend's support, and for an event's
/// stage its event boosters. Its start button starts the play.
/// </summary>
public class TourStart : common_Controller
{
	public TourDeckController deckController;
	public UILabel soulLabel;
	public UILabel supportNameLabel;
	public GameObject friendMark;
	public GameObject eventBoosterButton;

	StageInfoBase myStage;
	SupportInfo mySupport;
	System.Action onStageEnded;
	System.Action<System.Action> onBeforeExecGame;

	public void SetActive(StageInfoBase in_stage, SupportInfo in_support, bool in_isFriend)
	{
		SetActive(in_stage, in_support, in_isFriend, false, false);
	}

	public void SetActive(StageInfoBase in_stage, SupportInfo in_support, bool in_isFriend, bool in_isEvent, bool in_isEventBooster)
	{
		SelectStageData.stage = myStage = in_stage;
		mySupport = in_support;
		SelectStageData.selected_event_type = in_isEvent ? in_stage.event_type : 0;
		supportNameLabel.text = in_support.friend_name;
		friendMark.SetActive(in_isFriend);
		eventBoosterButton.SetActive(in_isEventBooster);
		deckController.SetActive(in_stage.attribute, SetDeckSoul);
	}

	void SetDeckSoul(int in_soul)
	{
		soulLabel.text = in_soul.ToString();
	}

	/// <summary>
	/// A release event's stage: the play is sent in the event (SelectStageData), with the stage's
	/// area mode, challenge and boss. in_onStageEnded is for a stage that has closed before the play,
	/// in_onBeforeExecGame for a stage whose roulette turns before the play.
	/// </summary>
	public void SetActive(StageInfoBase in_stage, SupportInfo in_support, bool in_isFriend, bool in_isEvent, bool in_isEventBooster, EventInfo in_eventInfo, System.Action in_onStageEnded, EventBannerInfo in_eventBannerInfo, System.Action<System.Action> in_onBeforeExecGame = null)
	{
		SelectStageData.eventInfo = in_eventInfo;
		SelectStageData.event_id = in_eventInfo.event_id;
		SelectStageData.version_id = in_eventBannerInfo.version_id;
		ReleaseEventStageInfo stage = in_stage as ReleaseEventStageInfo;
		EventAreaInfo area;
		in_eventInfo.event_types[(int)stage.event_type].areaList.TryGetValue(stage.area_id, out area);
		SelectStageData.area_mode = area != null ? area.area_mode : string.Empty;
		SelectStageData.challenge_id = stage.challenge_id;
		SelectStageData.isBossStage = stage.isBossStage;
		onStageEnded = in_onStageEnded;
		onBeforeExecGame = in_onBeforeExecGame;
		SetActive(in_stage, in_support, in_isFriend, in_isEvent, in_isEventBooster);
	}

	//スタートボタン押下イベント
	void OnPushStartButton()
	{
		if (onStageEnded != null && !((ReleaseEventStageInfo)myStage).StageOnDisplay())
		{
			onStageEnded();
		}
		else if (onBeforeExecGame != null)
		{
			onBeforeExecGame(ExecGame);
		}
		else
		{
			ExecGame();
		}
	}

	//オトゲーム呼び出し
	void ExecGame()
	{
		SelectStageData.band_id = MusicData.getBandID(myStage.music_id);
		GameObject data = InstantiateObjects("Prefabs/D_ConnectObjects/", "00_StageData", gameObject);
		data.GetComponent<quest_StartOtoGame>().setActive(BandData.bandList[SelectStageData.band_id], myStage, mySupport, deckController.GetActiveDeckList(), false);
	}
}
