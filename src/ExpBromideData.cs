using System.Collections.Generic;

/// <summary>
/// The experience a card of one growth type needs for each level (card/getCardExpList).
/// </summary>
public class ExpBromideData
{
	public Dictionary<int, int> levelExp = new Dictionary<int, int>();

	/// <summary>
	/// Reads the rows' card_level and card_exp.
	/// </summary>
	public ExpBromideData(List<object> in_rows)
	{
		foreach (object row in in_rows)
		{
			Dictionary<string, object> data = row as Dictionary<string, object>;
			levelExp[Utility.changeIntItem(data, "card_level")] = Utility.changeIntItem(data, "card_exp");
		}
	}
}
