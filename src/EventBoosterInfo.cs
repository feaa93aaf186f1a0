/// <summary>
/// An event booster: what it does for the play it is bought for.
/// </summary>
public class EventBoosterInfo
{
	/// <summary>
	/// The kind of a booster ("booster_type").
	/// </summary>
	public enum BoosterType
	{
		/// <summary>
		/// The guest's own skill is changed for the play (the support select shows it).
		/// </summary>
		GUEST_PASSIVE_SKILL = 1,
	}
}
