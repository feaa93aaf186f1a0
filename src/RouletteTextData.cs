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

		/// <summary>
		/// The song's speed is multiplied by it (0: its own speed), and the damage a miss does.
		/// </summary>
		public float bpmSpeed;
		public int damageCount;

		/// <summary>
		/// The boss stage it is (a boss roulette's row).
		/// </summary>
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
				RouletteMusic music = ReadMusic(row);
				music.id = Utility.changeIntItem(row, "event_roulette_stage_id");
				musicList.Add(music);
				if (music.id == choiceMusicId) choiceMusic = music;
			}
		}
		if (Utility.CheckAndGetListData(in_data, "challenge_list", out list))
		{
			foreach (Dictionary<string, object> row in list)
			{
				RouletteChallenge challenge = ReadChallenge(row);
				challenge.id = Utility.changeIntItem(row, "challenge_id");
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

	static RouletteMusic ReadMusic(Dictionary<string, object> in_row)
	{
		RouletteMusic music = new RouletteMusic();
		music.musicId = Utility.changeIntItem(in_row, "music_id");
		music.enemyId = Utility.changeIntItem(in_row, "enemy_id");
		music.trackNumber = Utility.changeIntItem(in_row, "track_number");
		music.text = Utility.changeStringItem(in_row, "text");
		music.bpmSpeed = Utility.changeFloatItem(in_row, "bpm_speed");
		music.damageCount = Utility.changeIntItem(in_row, "damage_count");
		music.eventId = Utility.changeIntItem(in_row, "event_enemy_stage_id");
		return music;
	}

	static RouletteChallenge ReadChallenge(Dictionary<string, object> in_row)
	{
		RouletteChallenge challenge = new RouletteChallenge();
		challenge.clearType = Utility.changeIntItem(in_row, "clear_type");
		challenge.clearScore = Utility.changeIntItem(in_row, "clear_score");
		challenge.text = Utility.changeStringItem(in_row, "text");
		return challenge;
	}

	/// <summary>
	/// The music of each music row, in their order.
	/// </summary>
	public int[] GetMusicIdArray()
	{
		return musicList.ConvertAll(m => m.musicId).ToArray();
	}

	// ---------------------------------------------------------------
	// A roulette already stopped (a map event's "roulette_stage_data", a boss roulette's
	// "lot_enemy_stage_list"): its rows by roulette id, each with its "music" and its "challenge"
	// ---------------------------------------------------------------

	public void SetMusicList(Dictionary<string, object> in_data)
	{
		musicList.Clear();
		if (in_data == null) return;
		foreach (KeyValuePair<string, object> row in in_data)
		{
			RouletteMusic music = ReadMusic((row.Value as Dictionary<string, object>)["music"] as Dictionary<string, object>);
			music.id = int.Parse(row.Key);
			musicList.Add(music);
		}
	}

	public void SetChallengeList(Dictionary<string, object> in_data)
	{
		challengeList.Clear();
		foreach (KeyValuePair<string, object> row in in_data)
		{
			RouletteChallenge challenge = ReadChallenge((row.Value as Dictionary<string, object>)["challenge"] as Dictionary<string, object>);
			challenge.id = int.Parse(row.Key);
			challengeList.Add(challenge);
		}
	}

	public void SetChoiceMusic(int in_id)
	{
		choiceMusic = musicList.Find(m => m.id == in_id);
	}

	public void SetChoiceChallenge(int in_id)
	{
		choiceChallenge = challengeList.Find(c => c.id == in_id);
	}

	// ---------------------------------------------------------------
	// A boss roulette of a play's result ("lot_enemy_list": its rows enemy_id, text)
	// ---------------------------------------------------------------

	/// <summary>
	/// The bosses a boss roulette turns over, and the one it stops on.
	/// </summary>
	public List<RouletteMusic> bossList = new List<RouletteMusic>();
	public RouletteMusic choiceBoss;

	public void SetBossList(Dictionary<string, object> in_data)
	{
		bossList.Clear();
		if (in_data == null) return;
		foreach (KeyValuePair<string, object> row in in_data) bossList.Add(ReadMusic(row.Value as Dictionary<string, object>));
	}

	public string[] GetBossTextArray()
	{
		return bossList.ConvertAll(b => b.text).ToArray();
	}
}
