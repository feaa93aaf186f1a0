using System.Collections.Generic;

/// <summary>
/// The user's place in an event's ranking after a play ("user_rank"): the rank and the event points in all.
/// </summary>
public class EventUserRank
{
	public int userRank;
	public int userScore;

	public EventUserRank()
	{
	}

	/// <summary>
	/// Reads user_rank and user_score (as Event/rankingData's "user_rank").
	/// </summary>
	public EventUserRank(Dictionary<string, object> in_data)
	{
		userRank = Utility.changeIntItem(in_data, "user_rank");
		userScore = Utility.changeIntItem(in_data, "user_score");
	}
}
