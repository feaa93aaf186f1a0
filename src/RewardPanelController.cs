using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A tab of an event's reward window: its banner (a picture of the event), each reward (what it
/// is given for and the item) and the user's score.
/// </summary>
public class RewardPanelController : common_Controller
{
	public GameObject activeObject;
	public UITexture textureBanner;
	public UIGrid gridReward;
	public UILabel labelUserScore;

	public void SetActive(EventInfo in_eventInfo, string in_textureName, float in_version, List<EventRewardInfo> in_rewardList, int in_userScore)
	{
		SetActive();
		labelUserScore.text = in_userScore.ToString();
		getImageData(in_eventInfo.GetFilePath(), in_textureName, in_version);
		foreach (EventRewardInfo reward in in_rewardList)
		{
			GameObject item = InstantiateObjects("Prefabs/2_TourEventItem/ReleaseEvent/Common/", "RewardItem", gridReward.gameObject);
			item.name = "Reward_" + reward.baseNum.ToString().PadLeft(8, '0');
			item.GetComponent<ItemIcon>().SetActive(reward.item_type, reward.item_id, reward.item_count, reward.item_name);
		}
		StartCoroutine(wait_reposition(gridReward.gameObject));
	}

	/// <summary>
	/// Shows the tab again as it was made.
	/// </summary>
	public void SetActive()
	{
		activeObject.SetActive(true);
	}

	/// <summary>
	/// The banner in its own colours.
	/// </summary>
	public void SetTextureColor()
	{
		textureBanner.color = Color.white;
	}

	public override void setImageData(Texture2D img)
	{
		textureBanner.mainTexture = img;
		textureBanner.MakePixelPerfect();
	}
}
