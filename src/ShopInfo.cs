/// <summary>
/// The shop's item kinds.
/// </summary>
public class ShopInfo
{
	/// <summary>
	/// The item types a challenge can give: an item, a quest, soundoll, melodycyan (stones) or hearts.
	/// </summary>
	public enum ITEM_TYPE
	{
		NORMAL_ITEM = 1,
		QUEST_ITEM = 2,
		SOUNDOLL = 4,
		MELODYCAN = 5,
		HEART = 9,
	}
}
