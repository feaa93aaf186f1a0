using UnityEngine;

/// <summary>
/// A button of the card sort: the sort it picks.
/// </summary>
public class CardSortButton : MonoBehaviour
{
	public CARD_SORT_TYPE sortType;
}
