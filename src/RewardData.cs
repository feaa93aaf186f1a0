using System.Collections.Generic;

/// <summary>
/// The rewards of something (an event quest …), by the kind of reward list.
/// </summary>
public class RewardData
{
	public Dictionary<string, List<RewardInfo>> dicRewardList = new Dictionary<string, List<RewardInfo>>();

	/// <summary>
	/// Reads the reward list of a kind: the rewards under the key named as the kind (quest_gift …).
	/// </summary>
	public void SetGiftData(AppData in_data, RewardInfo.GIFT_TYPE in_giftType)
	{
		string key = in_giftType.ToString();
		List<RewardInfo> list = new List<RewardInfo>();
		if (in_data.ContainsKey(key)) {
			foreach (AppData reward in in_data[key]) {
				list.Add(new RewardInfo(reward));
			}
		}
		dicRewardList[key] = list;
	}

	public void SetGiftData(Dictionary<string, object> in_data, RewardInfo.GIFT_TYPE in_giftType)
	{
		SetGiftData(new MiniJsonData(in_data), in_giftType);
	}
}
