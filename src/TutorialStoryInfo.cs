/// <summary>
/// One line of the tutorial's talk, set on the tutorial's screen: the text, who says it and the two
/// characters shown (id 0 shows none).
/// </summary>
[System.Serializable]
public class TutorialStoryInfo
{
	/// <summary>
	/// The speaker: the first or the second character (StoryInfo.talking_chara 1 or 2).
	/// </summary>
	public enum TALKING_SIDE
	{
		NONE,
		LEFT,
		RIGHT,
	}

	public string TalkText = string.Empty;
	public TALKING_SIDE talkingSide;
	public int charaID1;
	public int bandID1;
	public int charaID2;
}
