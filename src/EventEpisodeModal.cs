using System;
using UnityEngine;

/// <summary>
/// The episode an event area gives: its event and title, and a button to the episode panel.
/// </summary>
public class EventEpisodeModal : common_Controller
{
	public UILabel labelEventName;
	public UILabel labelTitle;

	Action onMoveEpisode;
	Action onClose;

	void Update()
	{
		checkEnd();
	}

	public void SetActive(string in_eventName, Episode in_episode, Action in_onMoveEpisode, Action in_onClose = null)
	{
		onMoveEpisode = in_onMoveEpisode;
		onClose = in_onClose;
		labelEventName.text = in_eventName;
		labelTitle.text = in_episode.title;
		onModal_Appear();
	}

	void OnPushEpisode()
	{
		onModal_Hide();
		onMoveEpisode();
	}

	void OnPushClose()
	{
		onModal_Hide();
		if (onClose != null) onClose();
	}
}
