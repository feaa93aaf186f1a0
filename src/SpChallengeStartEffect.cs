/*
 * Plays the challenge start effect as a state machine run from Update. SetActive picks the rate
 * sprite and sets START; Update then starts StartEffect and parks in WAIT. StartEffect reveals the
 * pieces on a timeline and sets FINISH, which makes Update start StartEffectFinish. That coroutine
 * tweens everything out and tells the sequencer to advance. END moves to DESTROY one frame later,
 * and DESTROY destroys the game object.
 */
using UnityEngine;
using System.Collections;

public class SpChallengeStartEffect : SBRBehaviour 
{
	/// <summary>
	/// 処理内容。
	/// </summary>
	private enum Progress
	{
		/// <summary>
		/// 待機
		/// </summary>
		WAIT = 0,

		/// <summary>
		/// 開始
		/// </summary>
		START,

		/// <summary>
		/// 終了
		/// </summary>
		FINISH,

		/// <summary>
		/// 終了
		/// </summary>
		END,
		/// <summary>
		/// 破棄
		/// </summary>
		DESTROY,
	}
	/// <summary>
	/// Read by Update every frame; setting START or FINISH causes one coroutine start, because
	/// Update switches back to WAIT in the same frame.
	/// </summary>
	private Progress progress;

	/// <summary>
	/// テープ
	/// </summary>
	[SerializeField] public GameObject objectTape;
	
	/// <summary>
	/// チャンス
	/// </summary>
	[SerializeField] public GameObject objectChanceFront;

	/// <summary>
	/// チャンス
	/// </summary>
	[SerializeField] public GameObject objectChanceBack;

	/// <summary>
	///上部テキスト
	/// </summary>
	[SerializeField] public GameObject objectTopTexts;

	/// <summary>
	/// 下部テキスト
	/// </summary>
	[SerializeField] public GameObject objectBottomTexts;

	/// <summary>
	/// 仕切り
	/// </summary>
	[SerializeField] public GameObject objectPartition;

	/// <summary>
	/// 素材
	/// </summary>
	[SerializeField] public GameObject objectDetail;

	/// <summary>
	/// 倍率画像が表示されるスプライト
	/// </summary>
	[SerializeField] public UISprite spriteRate;

	/// <summary>
	/// スタートSE
	/// </summary>
	[SerializeField] public AudioClip startEffectSe;


	/// <summary>
	/// 処理進行管理
	/// </summary>
	private SpChallengeSequencer sceneSequencer = null;


	void Update()
	{
		switch(progress)
		{
		case Progress.START:
			StartCoroutine("StartEffect");
			progress = Progress.WAIT;
			break;
		case Progress.FINISH:
			StartCoroutine("StartEffectFinish");
			progress = Progress.WAIT;
			break;
		case Progress.END:	
			progress = Progress.DESTROY;
			break;
		case Progress.DESTROY:	
			// Destroy takes effect after the current frame, so Update does not run this case
			// again.
			UnityEngine.Object.Destroy(gameObject);
			break;
		}
	}

	/// <summary>
	/// Start the set.
	/// </summary>
	public void SetActive(SpChallengeSequencer in_sceneSequencer)
	{
		sceneSequencer = in_sceneSequencer;
		// The rate chooses the sprite, e.g. 4 selects "4bai", and SetTapeTextColor later uses it
		// to choose the text color.
		int rate = sceneSequencer.commonInfo.resultEventInfo.challengeRate;
		spriteRate.spriteName  = rate + "bai";	//倍率に合わせたスプライトを表示
		progress = Progress.START;
	}

	/// <summary>
	/// Start the effect.
	/// </summary>
	private IEnumerator StartEffect()
	{
		playSE(startEffectSe);

		objectTopTexts.SetActive(true);
		objectBottomTexts.SetActive(true);
		objectTape.SetActive(true);
		SpChallengeTapeTextAnimation tapeTextEffect = null;

		tapeTextEffect = objectTopTexts.GetComponent<SpChallengeTapeTextAnimation>();
		SetTapeTextColor(tapeTextEffect);
		tapeTextEffect = objectBottomTexts.GetComponent<SpChallengeTapeTextAnimation>();
		SetTapeTextColor(tapeTextEffect);


		// Reveal timeline: texts and tape at 0 s, front chance at 0.15 s, back chance at 0.30 s,
		// partition at 1.50 s, detail at 1.60 s, and FINISH at 3.60 s.
		yield return new WaitForSeconds(0.15f);

		objectChanceFront.SetActive(true);
		yield return new WaitForSeconds(0.15f);

		objectChanceBack.SetActive(true);
		yield return new WaitForSeconds(1.2f);

		objectPartition.SetActive(true);
		yield return new WaitForSeconds(0.1f);

		objectDetail.SetActive(true);
		yield return new WaitForSeconds(2f);

		progress = Progress.FINISH;
		yield break;
	}

	private void SetTapeTextColor(SpChallengeTapeTextAnimation in_text)
	{
		// ORANGE is the default, so rate 4 and any rate outside 3 to 6 show orange; e.g. rate 5
		// gives green.
		SpChallengeTapeTextAnimation.TextColor setColor = SpChallengeTapeTextAnimation.TextColor.ORANGE;
		switch(sceneSequencer.commonInfo.resultEventInfo.challengeRate)
		{
		case 3:
			setColor = SpChallengeTapeTextAnimation.TextColor.BLUE;
			break;
		case 4:
			setColor = SpChallengeTapeTextAnimation.TextColor.ORANGE;
			break;
		case 5:
			setColor = SpChallengeTapeTextAnimation.TextColor.GREEN;
			break;
		case 6:
			setColor = SpChallengeTapeTextAnimation.TextColor.PINK;
			break;
		}
		in_text.SetColor(setColor);
	}


	/// <summary>
	/// Start the effect finish.
	/// </summary>
	private IEnumerator StartEffectFinish()
	{
		TweenPosition tweenPosition = null;
		TweenScale tweenScale = null;
		TweenAlpha tweenAlpha = null;

		// The detail tween runs with its inspector settings, while the partition is reset to fade
		// from 1 to 0 over 0.5 s.
		tweenScale = objectDetail.GetComponent<TweenScale>();	
		if(tweenScale != null)
		{
			tweenScale.enabled = true;
		}
		tweenAlpha = objectPartition.GetComponent<TweenAlpha>();
		if(tweenAlpha != null)
		{
			tweenAlpha.enabled = false;
			tweenAlpha.from = 1.0f;
			tweenAlpha.to = 0.0f;
			tweenAlpha.duration = 0.5f;
			tweenAlpha.Reset();
			tweenAlpha.enabled = true;
		}

		yield return new WaitForSeconds(0.1f);

		tweenPosition = objectTape.GetComponent<TweenPosition>();
		if(tweenPosition != null)	
		{
			// The tape slides left by its own widget width in 0.9 s with ease-in, e.g. a
			// 1200-unit-wide tape ends at x = -1200.
			Bounds localBounds = NGUIMath.CalculateRelativeWidgetBounds(objectTape.transform);
			Vector3 moveVec = Vector3.zero;
			moveVec.x = -localBounds.size.x;
			tweenPosition.enabled = false;
			tweenPosition.method = UITweener.Method.EaseIn;
			tweenPosition.from = Vector3.zero;
			tweenPosition.to = moveVec;
			tweenPosition.duration = 0.9f;
			tweenPosition.Reset();
			tweenPosition.enabled = true;
		}

		// Both text rows switch to their finish slide, which their own Update runs once their
		// start delay has passed.
		objectTopTexts.GetComponent<SpChallengeTapeTextAnimation>().SetMoveFinish();
		objectBottomTexts.GetComponent<SpChallengeTapeTextAnimation>().SetMoveFinish();

		tweenAlpha = objectChanceFront.GetComponent<TweenAlpha>();
		if(tweenAlpha != null)
		{
			tweenAlpha.enabled = true;
		}
		tweenScale = objectChanceFront.GetComponent<TweenScale>();	
		if(tweenScale != null)
		{
			// The front chance fades with its own alpha settings and grows from scale 1 to 3 over
			// 0.4 s; the back one does the same 0.1 s later.
			Vector3 toScale = Vector3.zero;
			toScale.x = toScale.y = toScale.z = 3.0f;
			tweenScale.enabled = false;
			tweenScale.method = UITweener.Method.Linear;
			tweenScale.animationCurve =  new AnimationCurve(new Keyframe(0, 0, 0, 1),new Keyframe(1, 1, 1, 0));
			tweenScale.from = Vector3.one;
			tweenScale.to = toScale;
			tweenScale.duration = 0.4f;
			tweenScale.Reset();
			tweenScale.enabled = true;
		}

		yield return new WaitForSeconds(0.1f);

		tweenAlpha = objectChanceBack.GetComponent<TweenAlpha>();
		if(tweenAlpha != null)
		{
			tweenAlpha.enabled = true;
		}
		tweenScale = objectChanceBack.GetComponent<TweenScale>();	
		if(tweenScale != null)
		{
			Vector3 toScale = Vector3.zero;
			toScale.x = toScale.y = toScale.z = 3.0f;
			tweenScale.enabled = false;
			tweenScale.method = UITweener.Method.Linear;
			tweenScale.animationCurve =  new AnimationCurve(new Keyframe(0, 0, 0, 1),new Keyframe(1, 1, 1, 0));
			tweenScale.from = Vector3.one;
			tweenScale.to = toScale;
			tweenScale.duration = 0.4f;
			tweenScale.Reset();
			tweenScale.enabled = true;
		}
		
		yield return new WaitForSeconds(0.5f);

		// The sequencer advances about 0.7 s into the finish (0.1 + 0.1 + 0.5 s of waits).
		sceneSequencer.NextScene();

		yield return new WaitForSeconds(1.5f);
		yield break;
	}
}
