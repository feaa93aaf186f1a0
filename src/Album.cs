/// <summary>
/// The album's codes: the item category of money.
/// </summary>
public class Album
{
	public enum ITEM_CATEGORY
	{
		MONEY = 4,
	}
}
