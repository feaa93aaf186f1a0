using System.Collections.Generic;

/// <summary>
/// A stage roulette (EventTypeNN/getRouletteStageData): the music and the challenge rows it turns
/// over, and the ones the server chose ("choice_roulette_stage_id", "choice_challenge_id").
/// </summary>
public class RouletteTextData
{
	public class RouletteMusic
	{
		public int id;
		public int musicId;
		public int enemyId;
		public int trackNumber;
		public string text = string.Empty;
		public int eventId;
	}

	public class RouletteChallenge
	{
		public int id;
		public int clearType;
		public int clearScore;
		public string text = string.Empty;
	}

	public List<RouletteMusic> musicList = new List<RouletteMusic>();
	public List<RouletteChallenge> challengeList = new List<RouletteChallenge>();
	public RouletteMusic choiceMusic;
	public RouletteChallenge choiceChallenge;

	public void SetRouletteData(Dictionary<string, object> in_data)
	{
		int choiceMusicId = Utility.changeIntItem(in_data, "choice_roulette_stage_id");
		int choiceChallengeId = Utility.changeIntItem(in_data, "choice_challenge_id");
		List<object> list;
		if (Utility.CheckAndGetListData(in_data, "music_list", out list))
		{
			foreach (Dictionary<string, object> row in list)
			{
				RouletteMusic music = MusicRow(row);
				musicList.Add(music);
				if (music.id == choiceMusicId) choiceMusic = music;
			}
		}
		if (Utility.CheckAndGetListData(in_data, "challenge_list", out list))
		{
			foreach (Dictionary<string, object> row in list)
			{
				RouletteChallenge challenge = ChallengeRow(row);
				challengeList.Add(challenge);
				if (challenge.id == choiceChallengeId) choiceChallenge = challenge;
			}
		}
	}

	public string[] GetMusicTextArray()
	{
		return musicList.ConvertAll(m => m.text).ToArray();
	}

	public string[] GetChallengeTextArray()
	{
		return challengeList.ConvertAll(c => c.text).ToArray();
	}

	// ---------------------------------------------------------------
	// Lists sent as maps of rows (a boss roulette of a play's result, a roulette stage chosen)
	// ---------------------------------------------------------------

	/// <summary>
	/// The bosses a boss roulette turns over (enemy_id, text), and the one it stops on.
	/// </summary>
	public List<RouletteMusic> bossList = new List<RouletteMusic>();
	public RouletteMusic choiceBoss;

	public void SetBossList(Dictionary<string, object> in_data)
	{
		bossList = new List<RouletteMusic>();
		if (in_data == null) return;
		foreach (KeyValuePair<string, object> row in in_data) bossList.Add(MusicRow(row.Value as Dictionary<string, object>));
	}

	public void SetMusicList(Dictionary<string, object> in_data)
	{
		musicList = new List<RouletteMusic>();
		if (in_data == null) return;
		foreach (KeyValuePair<string, object> row in in_data) musicList.Add(MusicRow(row.Value as Dictionary<string, object>));
	}

	public void SetChallengeList(Dictionary<string, object> in_data)
	{
		challengeList = new List<RouletteChallenge>();
		foreach (KeyValuePair<string, object> row in in_data) challengeList.Add(ChallengeRow(row.Value as Dictionary<string, object>));
	}

	public void SetChoiceMusic(int in_id)
	{
		choiceMusic = musicList.Find(m => m.id == in_id);
	}

	public void SetChoiceChallenge(int in_id)
	{
		choiceChallenge = challengeList.Find(c => c.id == in_id);
	}

	public string[] GetBossTextArray()
	{
		return bossList.ConvertAll(b => b.text).ToArray();
	}

	/// <summary>
	/// A music (or boss) row: event_roulette_stage_id, music_id, enemy_id, track_number, text, and
	/// the boss stage it is (event_enemy_stage_id).
	/// </summary>
	static RouletteMusic MusicRow(Dictionary<string, object> in_row)
	{
		RouletteMusic music = new RouletteMusic();
		music.id = Utility.changeIntItem(in_row, "event_roulette_stage_id");
		music.musicId = Utility.changeIntItem(in_row, "music_id");
		music.enemyId = Utility.changeIntItem(in_row, "enemy_id");
		music.trackNumber = Utility.changeIntItem(in_row, "track_number");
		music.text = Utility.changeStringItem(in_row, "text");
		music.eventId = Utility.changeIntItem(in_row, "event_enemy_stage_id");
		return music;
	}

	/// <summary>
	/// A challenge row: challenge_id, clear_type, clear_score, text.
	/// </summary>
	static RouletteChallenge ChallengeRow(Dictionary<string, object> in_row)
	{
		RouletteChallenge challenge = new RouletteChallenge();
		challenge.id = Utility.changeIntItem(in_row, "challenge_id");
		challenge.clearType = Utility.changeIntItem(in_row, "clear_type");
		challenge.clearScore = Utility.changeIntItem(in_row, "clear_score");
		challenge.text = Utility.changeStringItem(in_row, "text");
		return challenge;
	}
}
