/// <summary>
/// Codes of the event gacha: the resources it can drop (AP money, BC).
/// </summary>
public class Consts
{
	public enum EVENT_GACHA_DROP_RESOURCE_TYPE
	{
		AP = 4,
		BC = 5,
	}
}
