/// <summary>
/// An item a band evolution needs: its id, how many it needs and how many the user has.
/// </summary>
public class NeedEvolvItemInfo
{
	public int id;
	public int num;
	public int having;
}
