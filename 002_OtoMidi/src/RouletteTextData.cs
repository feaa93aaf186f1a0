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
				RouletteMusic music = new RouletteMusic();
				music.id = Utility.changeIntItem(row, "event_roulette_stage_id");
				music.musicId = Utility.changeIntItem(row, "music_id");
				music.enemyId = Utility.changeIntItem(row, "enemy_id");
				music.trackNumber = Utility.changeIntItem(row, "track_number");
				music.text = Utility.changeStringItem(row, "text");
				musicList.Add(music);
				if (music.id == choiceMusicId) choiceMusic = music;
			}
		}
		if (Utility.CheckAndGetListData(in_data, "challenge_list", out list))
		{
			foreach (Dictionary<string, object> row in list)
			{
				RouletteChallenge challenge = new RouletteChallenge();
				challenge.id = Utility.changeIntItem(row, "challenge_id");
				challenge.clearType = Utility.changeIntItem(row, "clear_type");
				challenge.clearScore = Utility.changeIntItem(row, "clear_score");
				challenge.text = Utility.changeStringItem(row, "text");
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
}
