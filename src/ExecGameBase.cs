using System;
using System.Collections.Generic;

/// <summary>
/// Tells the server that a stage starts (after a token, where the stage needs one), then hands the
/// power-up cards on to the game.
/// </summary>
public abstract class ExecGameBase : common_Controller
{
	protected BandInfo bandInfo;
	protected StageInfoBase stageInfo;
	protected SupportInfo supportInfo;
	protected List<BromideMakeCardOne> powCardList;
	protected Action<List<BromideMakeCardOne>> onExecFinished;

	public void ExecGame(BandInfo in_band, StageInfoBase in_stage, SupportInfo in_support, List<BromideMakeCardOne> in_cards, Action<List<BromideMakeCardOne>> in_finished)
	{
		bandInfo = in_band;
		stageInfo = in_stage;
		supportInfo = in_support;
		powCardList = in_cards;
		onExecFinished = in_finished;
		IssueToken();
	}

	// A stage that needs no token is told at once.
	protected virtual void IssueToken()
	{
		SendExecGame();
	}

	protected void OnIssueTokenFinished()
	{
		SendExecGame();
	}

	protected abstract void SendExecGame();

	protected virtual void OnSendExecGameFinished(object in_json)
	{
		if (onExecFinished != null)
		{
			onExecFinished(powCardList);
		}
	}

	/// <summary>
	/// The server refused the play (the event has ended, too few hearts …): its message is shown.
	/// </summary>
	protected void MissedExecEvent(object in_json)
	{
		popErrorWindow(Utility.changeStringItem(in_json as Dictionary<string, object>, "message"));
	}
}
