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
}
