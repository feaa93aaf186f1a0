using UnityEngine;

/// <summary>
/// The last page before a tour play: the chosen stage and support, the deck to play with (its soul
/// for the stage's attribute shown), the friend mark for a friend's support, and for an event's
/// stage its event boosters.
/// </summary>
public class TourStart : common_Controller
{
	public TourDeckController deckController;
	public UILabel soulLabel;
	public UILabel supportNameLabel;
	public GameObject friendMark;
	public GameObject eventBoosterButton;

	public void SetActive(StageInfoBase in_stage, SupportInfo in_support, bool in_isFriend)
	{
		SetActive(in_stage, in_support, in_isFriend, false, false);
	}

	public void SetActive(StageInfoBase in_stage, SupportInfo in_support, bool in_isFriend, bool in_isEvent, bool in_isEventBooster)
	{
		SelectStageData.stage = in_stage;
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
	/// A release event's stage: the play is sent in the event (SelectStageData). in_onStageEnded is
	/// for a stage that has closed before the play, in_onBeforeExecGame for a stage whose roulette
	/// turns before the play; this page has no start of its own yet that would call them.
	/// </summary>
	public void SetActive(StageInfoBase in_stage, SupportInfo in_support, bool in_isFriend, bool in_isEvent, bool in_isEventBooster, EventInfo in_eventInfo, System.Action in_onStageEnded, EventBannerInfo in_eventBannerInfo, System.Action<System.Action> in_onBeforeExecGame = null)
	{
		SelectStageData.eventInfo = in_eventInfo;
		SelectStageData.event_id = in_eventInfo.event_id;
		SelectStageData.version_id = in_eventBannerInfo.version_id;
		SetActive(in_stage, in_support, in_isFriend, in_isEvent, in_isEventBooster);
	}
}
