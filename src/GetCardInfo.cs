/// <summary>
/// A card given to the user (by a gacha or as a gift).
/// </summary>
public class GetCardInfo
{
	public CardInfo myCard = new CardInfo();

	public bool newFlg;

	/// <summary>
	/// The object showing the card.
	/// </summary>
	public UnityEngine.GameObject myObject;
}
