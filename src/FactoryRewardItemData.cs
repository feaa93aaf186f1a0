/*
 * A reward of completing the factory event (comp_reward_list).
 */
public class FactoryRewardItemData
{
	public FactoryRewardItemData(AppData in_data)
	{
	}
}
