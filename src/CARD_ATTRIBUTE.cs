/// <summary>
/// カード属性
/// </summary>
public enum CARD_ATTRIBUTE
{
	/// <summary>
	/// NONE is 0, so an unset CARD_ATTRIBUTE field reads as NONE.
	/// </summary>
	NONE	= 0,
	FIRE	= 1,
	WATER	= 2,
	WOOD	= 3,
	LIGHT	= 4,
	DARK	= 5,
}
