/*
 * How many of one item the user owns (the payload key is the item id, the value the count). The
 * room keeps its item counts in it as well.
 */
public class UserAvatarItemCountData
{
	public int item_id { get; private set; }
	public int count { get; private set; }

	public UserAvatarItemCountData(string in_itemId, int in_count)
	{
		item_id = int.Parse(in_itemId);
		count = in_count;
	}

	/// <summary>
	/// Adds in_count (less than 0 takes away).
	/// </summary>
	public void AddCouint(int in_count)
	{
		count += in_count;
	}
}
