/// <summary>
/// An SP challenge's play result: the challenge's clear type and the score it asks.
/// </summary>
public class ResultSpChallengeInfo : ResultEventInfo
{
	public int clear_type;
	public int clear_score;
}
