/// <summary>
/// A card given to the user (by a gacha or as a gift).
/// </summary>
public class GetCardInfo
{
	public CardInfo myCard = new CardInfo();

	/// <summary>
	/// The user did not have the card before.
	/// </summary>
	public bool newFlg;
}
