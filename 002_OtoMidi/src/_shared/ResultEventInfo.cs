using System.Collections.Generic;

/// <summary>
/// A release event's play result: the event points it got, the user's place in the ranking, the
/// point rewards and the one the points gave, the panel event's panel and the SP challenge's rate.
/// </summary>
public class ResultEventInfo : ResultInfo
{
	public ScoreItems scoreItems;
	public EventUserRank eventData;
	public List<EventGift> pointGiftList = new List<EventGift>();
	public EventGift getPointGift;
	public EventPanelData panelInfo;
	public int challengeRate;
}
