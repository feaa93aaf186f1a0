/*
 * Shows the challenge roulette. SetActive reads the roulette and the rate from the sequencer's
 * shared info and requests the background image. When the image arrives, setImageData starts a
 * timed effect that fades in, plays sound, reveals the header, fills and starts both reels, and
 * shows the stop button. Pressing stop halts the music and then both reels a moment apart, waits,
 * and advances the sequencer.
 */
using UnityEngine;
using System.Collections;

public class SpChallengeRoulette : common_Controller
{
	private const string TEXTURE_NAME_ROULETTE_BACK = "roulette_back.png";

	public TweenAlpha fadeIn;
	public GameObject objectStopButton;
	public GameObject objectHeader;

	public EventRoulette rouletteMusic;
	public EventRoulette rouletteChallenge;

	public UITexture textureBack;

	public UISprite spriteRate;

	public AudioClip rouletteStartSe;
	public AudioClip rouletteBgm;

	SpChallengeSequencer sceneSequencer;
	bool isPushButtonOnce;
	RouletteTextData roulette;

	public void SetActive (SpChallengeSequencer in_sceneSequencer)
	{
		this.sceneSequencer = in_sceneSequencer;
		this.isPushButtonOnce = false;
		this.roulette = sceneSequencer.commonInfo.resultEventInfo.roulette;

		int challengeRate = sceneSequencer.commonInfo.resultEventInfo.challengeRate;
		// The sprite name is the rate followed by bai; for example, rate 3 gives 3bai.
		this.spriteRate.spriteName = challengeRate + "bai";

		base.gameObject.SetActive (true);
		this.getImageData (EventBannerInfo.GetFilePath (SelectStageData.event_id), TEXTURE_NAME_ROULETTE_BACK, SelectStageData.version_id);
	}

	public override void setImageData (Texture2D img)
	{
		this.textureBack.mainTexture = img;
		this.textureBack.MakePixelPerfect ();
		// The animation starts only once the background image has loaded.
		StartCoroutine ("StartEffect");
	}

	IEnumerator StartEffect ()
	{
		this.fadeIn.enabled = true;

		//サウンド再生
		if (rouletteStartSe != null) {
			playSE (rouletteStartSe);
		}

		//ルーレットのbgmを再生
		if (rouletteBgm != null) {
			playBGM (rouletteBgm, true);
		}

		//演出時間を待ってヘッダーを出す
		yield return new WaitForSeconds (0.8f);
		this.objectHeader.SetActive (true);

		//選曲をセット
		yield return new WaitForSeconds (0.1f);
		this.rouletteMusic.gameObject.SetActive (true);
		this.rouletteMusic.SetActive (this.roulette.GetMusicTextArray (), this.roulette.choiceMusic.text);

		//チャレンジ内容をセット
		yield return new WaitForSeconds (0.1f);
		this.rouletteChallenge.gameObject.SetActive (true);
		this.rouletteChallenge.SetActive (this.roulette.GetChallengeTextArray (), this.roulette.choiceChallenge.text, null);

		yield return new WaitForSeconds (0.5f);
		//ルーレット開始
		this.rouletteMusic.StartRoll ();
		yield return new WaitForSeconds (0.1f);
		this.rouletteChallenge.StartRoll ();

		//ボタンを設置
		yield return new WaitForSeconds (0.4f);
		this.objectStopButton.SetActive (true);
	}

	private void OnStopButton ()
	{
		// Guards against repeated presses, so the stop coroutine and NextScene run once.
		if (!this.isPushButtonOnce) {
			this.isPushButtonOnce = true;
			stopMusic ();
			StartCoroutine ("StopRoulette");
		}
	}

	IEnumerator StopRoulette ()
	{
		this.rouletteMusic.StopRoll ();
		yield return new WaitForSeconds (0.2f);

		this.rouletteChallenge.StopRoll ();
		// Waits 3 seconds after the second reel stops before advancing, leaving the result on
		// screen.
		yield return new WaitForSeconds (3f);

		this.sceneSequencer.NextScene ();
	}
}
