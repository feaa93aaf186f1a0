using System.Collections.Generic;

/// <summary>
/// One row of the episode master (m_episode), keyed by episode.
/// </summary>
public class MstEpisode
{
	public int episode_id;

	public MstEpisode(Dictionary<string, object> in_data)
	{
		episode_id = Utility.changeIntItem(in_data, "episode_id");
	}
}
