using System.Collections.Generic;

/// <summary>
/// One row of the episode shop master (m_episode_shop), keyed by episode.
/// </summary>
public class MstEpisodeShop
{
	public int episode_id;

	public MstEpisodeShop(Dictionary<string, object> in_data)
	{
		episode_id = Utility.changeIntItem(in_data, "episode_id");
	}
}
