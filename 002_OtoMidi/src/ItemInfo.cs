/// <summary>
/// An item the user holds: its id, name and count.
/// </summary>
public class ItemInfo
{
	public int id;
	public string name = string.Empty;
	public int item_cnt;
}
