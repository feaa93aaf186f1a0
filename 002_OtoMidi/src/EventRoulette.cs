using System;
using UnityEngine;

/// <summary>
/// A reel of a roulette: while it rolls it turns over its texts one a frame; stopped, it shows the
/// text chosen.
/// </summary>
public class EventRoulette : common_Controller
{
	public UILabel labelText;

	string[] texts = new string[0];
	string choiceText = string.Empty;
	int textIndex;
	bool isRoll;
	Action onStop;

	public void SetActive(string[] in_texts, string in_choiceText, Action in_onStop = null)
	{
		texts = in_texts;
		choiceText = in_choiceText;
		onStop = in_onStop;
		textIndex = 0;
		isRoll = false;
		labelText.text = texts.Length > 0 ? texts[0] : choiceText;
	}

	public void StartRoll()
	{
		isRoll = true;
	}

	public void StopRoll()
	{
		isRoll = false;
		labelText.text = choiceText;
		if (onStop != null) onStop();
	}

	void Update()
	{
		if (!isRoll || texts.Length == 0) return;
		textIndex = (textIndex + 1) % texts.Length;
		labelText.text = texts[textIndex];
	}

	/// <summary>
	/// The reel is not rolling (it was stopped on its text).
	/// </summary>
	public bool IsFinished()
	{
		return !isRoll;
	}
}
