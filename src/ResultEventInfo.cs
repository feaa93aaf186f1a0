using System.Collections.Generic;

/// <summary>
/// The server's answer to an event play's result: the points the play won and, where the play
/// earned the SP (double-up) challenge, its roulette and the rate the points are multiplied by;
/// the user's place in the ranking, the point rewards and the one the points gave, the panel event's panel.
/// </summary>
public class ResultEventInfo : ResultInfo
{
	public ScoreItems scoreItems = new ScoreItems();
	public RouletteTextData roulette;
	public int challengeRate;
	public EventUserRank eventData;
	public List<EventGift> pointGiftList = new List<EventGift>();
	public EventGift getPointGift;
	public EventPanelData panelInfo;
}
