using System.Collections.Generic;

/// <summary>
/// The server's answer to a play's result.
/// </summary>
public class ResultInfo
{
	/// <summary>
	/// The band as it was before the play, and the stage played.
	/// </summary>
	public BandInfo prevBand;
	public StageInfoBase selectStage;

	/// <summary>
	/// What the play gave: friend points, user and band exp, soundoll and the gifts.
	/// </summary>
	public int getFriendPoint;
	public int getUserExp;
	public int getBandExp;
	public int getSoundoll;
	public List<GiftInfo> getGiftList = new List<GiftInfo>();

	/// <summary>
	/// How the play went: cleared, a new high score, the combo, score, full or master combo and the grade.
	/// </summary>
	public bool isClear;
	public bool isHiScore;
	public int combo;
	public int score;
	public bool isFullCombo;
	public bool isMasterCombo;
	public int getGrade;

	/// <summary>
	/// The stage's challenge: cleared, cleared the first time, and whether it gave a gift.
	/// </summary>
	public bool isChallengeClear;
	public bool isChallengeFirstClear;
	public bool isExistChallengeGift;

	/// <summary>
	/// The user's level before the play, and whether the play raised it.
	/// </summary>
	public int prevUserLevel;
	public bool isUserLevelUp;

	public ResultInfo()
	{
	}

	public ResultInfo(Dictionary<string, object> in_result)
	{
		prevUserLevel = UserData.user_level;
		setResultInfo(in_result);
	}

	/// <summary>
	/// Reads the server's answer; each kind of result reads its own keys.
	/// </summary>
	public virtual void setResultInfo(Dictionary<string, object> in_result)
	{
	}

	/// <summary>
	/// Takes a band's state after the play (a "user_band" row: tension, band_level, max_level,
	/// band_exp, soul) into the band.
	/// </summary>
	public void SetBandData(BandInfo in_band, Dictionary<string, object> in_userBand)
	{
		in_band.SetBandParamator(in_band.id,
			Utility.changeIntItem(in_userBand, "tension", in_band.hp),
			Utility.changeIntItem(in_userBand, "band_level", in_band.level),
			Utility.changeIntItem(in_userBand, "max_level", in_band.maxLevel),
			Utility.changeIntItem(in_userBand, "band_exp", in_band.exp),
			Utility.changeIntItem(in_userBand, "soul", in_band.soul));
	}

	/// <summary>
	/// The user's level after the play's exp, as the user data of the answer gave it, against the level before.
	/// </summary>
	public void SetExpUserLevel()
	{
		isUserLevelUp = UserData.user_level > prevUserLevel;
	}
}
