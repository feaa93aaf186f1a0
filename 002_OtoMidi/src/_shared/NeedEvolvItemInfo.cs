/// <summary>
/// An item that a band's evolution needs: how many it needs and how many the user has.
/// </summary>
public class NeedEvolvItemInfo
{
	public int id;
	public int num;
	public int having;
}
