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

	/// <summary>
	/// in_texts null: the reel shows only the text chosen. in_musicIds: the music of each text
	/// (the reel's jackets, which the project does not draw).
	/// </summary>
	public void SetActive(string[] in_texts, string in_choiceText, int[] in_musicIds = null)
	{
		texts = in_texts ?? new string[0];
		choiceText = in_choiceText;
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
