/// <summary>
/// How a play went: the judgements, combo, rank, gifts received, score with its bonus, and whether
/// the stage was cleared, given up or its boss beaten.
/// </summary>
public class OtoStageResult
{
	public enum RANK
	{
		B,
	}

	public string BgmName = string.Empty;
	public bool IsPerfectCombo;
	public int NumGreatPerformance;
	public int NumGoodPerformance;
	public int NumBadPerformance;
	public int NumMissed;
	public int NumMaxCombo;
	public RANK Rank;
	public int NumReceivedGift;
	public int ScoreBase;
	public int BonusScore;
	public bool StageGivenUp;
	public bool BossDefeated;
	public bool StageCleared;

	public int Score
	{
		get { return ScoreBase + BonusScore; }
	}
}
