using System.Collections.Generic;

/// <summary>
/// What a gacha (treasure box) can drop, as gacha/getNewGachaDropList sends it.
/// </summary>
public class GachaRenewalDropInfo
{
	public GachaRenewalDropInfo(Dictionary<string, object> in_data)
	{
	}
}
