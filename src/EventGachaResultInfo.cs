using System.Collections.Generic;

/// <summary>
/// A draw of an event gacha (EventGacha/execEventGacha's "gacha_drop_list"): what it dropped.
/// </summary>
public class EventGachaResultInfo : EventGachaDropItemInfo
{
	public EventGachaResultInfo(Dictionary<string, object> in_data) : base(in_data)
	{
	}
}
