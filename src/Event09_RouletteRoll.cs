/*
 * Animates the two-reel roulette, music and challenge, for the stage page. SetActive stores any
 * confirmed result before the base setup and Play. StartRoulette then either spins both reels with
 * sound, or loads the confirmed choice and stops at once. OnStopButton starts StopRoulette a
 * single time; that coroutine halts the reels in turn and then notifies the receiver.
 */
using UnityEngine;
using System.Collections;

public class Event09_RouletteRoll : EventRoulettePage
{
	public EventRoulette rouletteMusic;

	public EventRoulette rouletteChallenge;

	/// <summary>
	/// Set only when a roulette BGM actually started. It makes OnStopButton stop that music and
	/// StopRoulette resume the default BGM.
	/// </summary>
	private bool isBgmRestart;	//!< BGM再生に戻すか

	/// <summary>
	/// Non-null means the result is already fixed and the spin is skipped.
	/// </summary>
	private RouletteTextData confirmedRoulette;

	//=============================
	// public
	//=============================

	/// <summary>
	/// ページを表示
	/// </summary>
	public void SetActive( RouletteTextData in_roulette, IRouletteStop in_eventReceiver, RouletteTextData in_confirmedRoulette = null )
	{
		// Stored before base.SetActive and Play so that StartRoulette sees it.
		confirmedRoulette = in_confirmedRoulette;
		base.SetActive( in_roulette, in_eventReceiver );
		Play();
	}

	/// <summary>
	/// ルーレットを回す
	/// </summary>
	protected override IEnumerator StartRoulette()
	{
		bool isRouletteConfirmed = ( confirmedRoulette != null );
		if( isRouletteConfirmed == false )
		{
			rouletteMusic.SetActive( roulette.GetMusicTextArray(), roulette.choiceMusic.text, roulette.GetMusicIdArray() );
			rouletteChallenge.SetActive( roulette.GetChallengeTextArray(), roulette.choiceChallenge.text );
			if( rouletteStartSe != null )
			{
				playSE( rouletteStartSe );
			}
			if( rouletteBgm != null )
			{
				playBGM( rouletteBgm, true );
				isBgmRestart = true;
			}

			//----------
			// ルーレットスタート
			//----------
			yield return new WaitForSeconds( 1.0f );
			// The reels start staggered: music after 1.0 s, challenge 0.1 s later, then a 0.4 s
			// settle.
			rouletteMusic.StartRoll();
			yield return new WaitForSeconds( 0.1f );
			rouletteChallenge.StartRoll();
			yield return new WaitForSeconds( 0.4f );
		}
		else
		{
			//----------
			// ルーレットスタートしてすぐ確定済みだった
			// 確定演出飛ばして確定表示
			//----------
			rouletteMusic.SetActive( null, confirmedRoulette.choiceMusic.text, confirmedRoulette.GetMusicIdArray() );
			rouletteChallenge.SetActive( null, confirmedRoulette.choiceChallenge.text );
			// No text arrays are given because nothing spins. Calling OnStopButton directly runs
			// the normal stop path, including the receiver callback.
			OnStopButton();
		}
	}

	/// <summary>
	/// ルーレットを止める
	/// </summary>
	protected override IEnumerator StopRoulette()
	{
		// Music stops first, challenge 0.2 s later, then a 2.0 s pause before the receiver is
		// told, leaving the result on screen.
		rouletteMusic.StopRoll();
		yield return new WaitForSeconds( 0.2f );
		rouletteChallenge.StopRoll();
		yield return new WaitForSeconds( 2.0f );
		if( eventReceiver != null )
		{
			eventReceiver.OnStopRoulette();
		}

		if( isBgmRestart == true )
		{
			playBGM();
		}
	}

	/// <summary>
	/// 停止ボタンを押した
	/// </summary>
	protected override void OnStopButton()
	{
		// isPushButtonOnce lets StopRoulette start only once, whether the press comes from the
		// user or from StartRoulette.
		if( isPushButtonOnce == false )
		{
			isPushButtonOnce = true;
			if( isBgmRestart == true )
			{
				stopMusic();
			}
			StartCoroutine( "StopRoulette" );
		}
	}
}
