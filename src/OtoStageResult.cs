/// <summary>
/// How a play went: the judgements, combo, rank, gifts received, score with its bonus, and whether
/// the stage was cleared, given up or its boss beaten; the stage's kind and title, the notes it
/// had, and the combo and skill bonus.
/// </summary>
public class OtoStageResult
{
	public enum RANK
	{
		NOT_EVALUATED_YET,
		D,
		C,
		B,
		A,
		S,
		GOD,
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

	public int StageType;
	public string Title = string.Empty;
	public int NumEssentialNotes;
	public int NumOptionalNotes;
	public int ComboBonus;
	public float BonusFactor;

	/// <summary>
	/// The notes hit (great, good or bad).
	/// </summary>
	public int NumSucceeded
	{
		get { return NumGreatPerformance + NumGoodPerformance + NumBadPerformance; }
	}
}
