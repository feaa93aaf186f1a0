using System;
using UnityEngine;

/// <summary>
/// The user's place in the event's ranking on a result: the rank and the event points in all of
/// the event type played, under the title given; then it tells the action given.
/// </summary>
public class ResultItemUserRank : MonoBehaviour
{
	public UILabel labelTitle;
	public UILabel labelRank;
	public UILabel labelPoint;

	public void SetActive(string in_title, Action in_onDisplayFinished)
	{
		EventTypeInfo eventType = SelectStageData.eventInfo.event_types[SelectStageData.event_type];
		labelTitle.text = in_title;
		labelRank.text = eventType.user_rank > 0 ? eventType.user_rank.ToString() : "-";
		labelPoint.text = eventType.user_score.ToString();
		in_onDisplayFinished();
	}
}
