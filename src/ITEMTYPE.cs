/// <summary>
/// Item types a reward can be: a card (bromide).
/// </summary>
public enum ITEMTYPE
{
	BROMIDE = 10,
}
