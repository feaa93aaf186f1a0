/*
 * The next reward of the factory event's points (next_point_gift).
 */
public class FactoryEventRewardData
{
	public RewardInfo reward { get; private set; }

	public FactoryEventRewardData(AppData in_data)
	{
		SetFactoryEventRewardData(in_data);
	}

	public void SetFactoryEventRewardData(AppData in_data)
	{
		reward = new RewardInfo(in_data);
	}
}
