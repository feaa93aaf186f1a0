using UnityEngine;

/// <summary>
/// The speech bubble of a story step: its text, with the tail towards the character talking.
/// </summary>
public class story_MakeFukidashi : MonoBehaviour
{
	public UILabel textLabel;
	public GameObject tailChara1;
	public GameObject tailChara2;

	public void setActive(StoryInfo in_story)
	{
		textLabel.text = in_story.text;
		tailChara1.SetActive(in_story.talking_chara == 1);
		tailChara2.SetActive(in_story.talking_chara == 2);
	}
}
