/// <summary>
/// ビンゴ達成ラインタイプ
/// </summary>
public enum BingoLineType
{
	/// <summary>
	/// Members take implicit values 0 to 3 in declaration order.
	/// </summary>
	Row,
	Column,
	DiagonallyUp,
	DiagonallyDown,
}
