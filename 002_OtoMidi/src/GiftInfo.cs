/// <summary>
/// A gift: its item type, id, count and name, and its card when it is one (item type MUSIC_SHEET).
/// </summary>
public class GiftInfo
{
	public int giftItemType;
	public int giftItemID;
	public int giftItemCount;
	public string giftName = string.Empty;
	public GetCardInfo giftCard;
}
