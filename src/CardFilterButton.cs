using UnityEngine;

/// <summary>
/// A button of the card filter: the filter it adds, and its background showing whether it is on.
/// </summary>
public class CardFilterButton : MonoBehaviour
{
	public CARD_FILTER_TYPE filterType;
	public UISprite background;
}
