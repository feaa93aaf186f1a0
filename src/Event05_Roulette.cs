/*
 * Roulette page with a music reel that always rolls. The challenge reel rolls too, except for
 * ROULETTE1 pieces, which show the chosen challenge as fixed text. StartRoulette sets the reels,
 * plays the start sound and music, waits 1 s, starts the rolls and shows the stop button.
 * StopRoulette stops the reels, waits, then notifies the receiver.
 */
using System.Collections;
using UnityEngine;

public class Event05_Roulette : EventRoulettePage
{
	public const string PREFAB_NAME = "Event05_Roulette";

	public EventRoulette rouletteMusic;

	public EventRoulette rouletteChallenge;

	public GameObject objectChallengeFixed;

	public UILabel labelChallengeText;

	private EventPanelPieceData pieceInfo;

	/// <summary>
	/// The receiver is optional; when it is null, nothing is told when the reels stop.
	/// </summary>
	public void SetActive(EventPanelPieceData in_panelPieceInfo, RouletteTextData in_roulette, EventBannerInfo in_eventBannerInfo, IRouletteStop in_eventReceiver = null)
	{
		base.SetActive(in_roulette, in_eventReceiver);
		pieceInfo = in_panelPieceInfo;
		CreateBackground(in_eventBannerInfo, string.Empty);
	}

	protected override IEnumerator StartRoulette()
	{
		rouletteMusic.SetActive(roulette.GetMusicTextArray(), roulette.choiceMusic.text, null);
		if (pieceInfo.GetActionType() == EventPanelPieceData.ActionType.ROULETTE1)
		{
			rouletteChallenge.gameObject.SetActive(false);
			objectChallengeFixed.SetActive(true);
			labelChallengeText.text = roulette.choiceChallenge.text;
		}
		else
		{
			objectChallengeFixed.SetActive(false);
			rouletteChallenge.gameObject.SetActive(true);
			rouletteChallenge.SetActive(roulette.GetChallengeTextArray(), roulette.choiceChallenge.text, null);
		}
		if (rouletteStartSe != null)
		{
			playSE(rouletteStartSe);
		}
		if (rouletteBgm != null)
		{
			playBGM(rouletteBgm, true);
		}
		yield return new WaitForSeconds(1f);
		if (pieceInfo.GetActionType() == EventPanelPieceData.ActionType.ROULETTE1)
		{
			rouletteMusic.StartRoll();
			yield return new WaitForSeconds(0.4f);
		}
		else
		{
			// The challenge reel starts 0.1 s after the music reel, and the stop button appears
			// 0.4 s after that.
			rouletteMusic.StartRoll();
			yield return new WaitForSeconds(0.1f);
			rouletteChallenge.StartRoll();
			yield return new WaitForSeconds(0.4f);
		}
		objectStopButton.SetActive(true);
	}

	protected override IEnumerator StopRoulette()
	{
		if (pieceInfo.GetActionType() == EventPanelPieceData.ActionType.ROULETTE1)
		{
			rouletteMusic.StopRoll();
			yield return new WaitForSeconds(2f);
		}
		else
		{
			// After a tap, the challenge reel stops 0.2 s after the music reel and the receiver is
			// notified 2 s later, 2.2 s in all.
			rouletteMusic.StopRoll();
			yield return new WaitForSeconds(0.2f);
			rouletteChallenge.StopRoll();
			yield return new WaitForSeconds(2f);
		}
		if (eventReceiver != null)
		{
			eventReceiver.OnStopRoulette();
		}
	}

	protected override void OnStopButton()
	{
		// The flag makes only the first tap stop the music and start StopRoulette.
		if (!isPushButtonOnce)
		{
			isPushButtonOnce = true;
			stopMusic();
			StartCoroutine("StopRoulette");
		}
	}
}
