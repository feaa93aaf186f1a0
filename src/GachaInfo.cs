/// <summary>
/// A gacha of the gacha menu.
/// </summary>
public class GachaInfo
{
	public int id;
}
