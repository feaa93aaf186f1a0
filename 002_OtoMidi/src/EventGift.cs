/// <summary>
/// A gift of an event: its item type, id, count and name, and its card when it is one (item type MUSIC_SHEET).
/// </summary>
public class EventGift
{
	public int itemType;
	public int itemId;
	public int itemCount;
	public string name = string.Empty;
	public GetCardInfo getCardInfo;
}
