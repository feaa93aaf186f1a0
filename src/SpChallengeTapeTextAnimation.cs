/*
 * Scrolls a row of child labels named "0" plus their index, e.g. 03_Text, as an endless tape, and
 * slides the whole row away on request. Awake sets each label's pivot by direction and applies the
 * color. After startDelayTime, Update moves every child by animationSpeed each frame while in
 * MAIN, and moves any label that leaves range to just behind the current tail. In FINISH it adds a
 * one-second tween whose callback sets END. Stop and Play pause and resume using the saved
 * previous state.
 */
using UnityEngine;

public class SpChallengeTapeTextAnimation : MonoBehaviour 
{
	/// <summary>
	/// テキストの動く向き
	/// </summary>
	public enum Direction:int
	{
		LEFT = 0,
		RIGHT = 1,
	}
	public Direction direction;

	/// <summary>
	/// 処理進行
	/// </summary>
	public enum Progress:int
	{
		/// <summary>
		/// なにもしていない(ループ開始前)
		/// </summary>
		WAIT = 0,

		/// <summary>
		/// ループ中
		/// </summary>
		MAIN,

		/// <summary>
		/// 終了の合図受け取り
		/// </summary>
		FINISH,

		/// <summary>
		/// 動きが終わって終了した
		/// </summary>
		END,
	}
	private Progress progress;
	/// <summary>
	/// Holds the state that was current before the last SetProgress call, so Play can return to it.
	/// </summary>
	private Progress keepProgress;

	/// <summary>
	/// テキストの色
	/// </summary>
	public enum TextColor:int
	{
		WHITE = 0,
		BLUE,
		ORANGE,
		GREEN,
		PINK,
	}
	public TextColor textColor;

	/// <summary>
	/// 1つ分の長さ
	/// </summary>
	public float textWidthOnce = 450f;

	/// <summary>
	/// 動く速さ
	/// </summary>
	public float animationSpeed = 10f;

	/// <summary>
	/// 開始時の遅延時間
	/// </summary>
	public float startDelayTime;
	/// <summary>
	/// Counts frame time from the first Update and is never reset, so the start delay applies only
	/// once.
	/// </summary>
	private float delayTimer;

	/// <summary>
	/// テキストズレ防止
	/// 一番後ろの添え字のテキスト
	/// </summary>
	private Transform tailEndText;

	// Use this for initialization
	void Awake () 
	{
		SetProgress(Progress.MAIN);

		int max = transform.childCount;
		// The tail starts at the highest index, e.g. 4 children gives 04_Text; wrapped labels are
		// placed one width behind it.
		tailEndText = transform.FindChild("0"+(max-1)+"_Text");

		for(int i=0; i<max; i++)
		{
			Transform text = transform.FindChild("0"+i+"_Text");

			if(direction == Direction.LEFT)
			{
				// LEFT uses a right pivot and RIGHT a left pivot for every label.
				text.GetComponent<UILabel>().pivot = UIWidget.Pivot.Right;
			}
			else if(direction == Direction.RIGHT)
			{
				text.GetComponent<UILabel>().pivot = UIWidget.Pivot.Left;
			}
		}
		SetColor(textColor);
	}

	void Update () 
	{
		// animationSpeed is applied per frame, not per second; e.g. 10 at 60 fps moves 600 units a
		// second.
		delayTimer += Time.deltaTime;
		if(delayTimer > startDelayTime)
		{
			switch(progress)
			{
			case Progress.MAIN:
				Move(animationSpeed);
				break;
			case Progress.FINISH:
				MoveFinish();
				break;
			}
		}
	}

	/// <summary>
	/// 処理進行を設定、1個前の情報を保存
	/// </summary>
	private void SetProgress(Progress in_progress)
	{
		keepProgress = progress;
		progress = in_progress;
	}

	/// <summary>
	/// 再開
	/// </summary>
	public void Play()
	{
		//1個前の処理に戻す
		progress = keepProgress;
	}

	/// <summary>
	/// 停止
	/// </summary>
	public void Stop()
	{
		//戻す用に保存しておいて待機状態にする
		keepProgress = progress; 
		// keepProgress is written twice, and both writes store the state that was current before
		// Stop.
		SetProgress(Progress.WAIT);
	}

	public void SetMoveFinish()
	{
		SetProgress(Progress.FINISH);
	}

	/// <summary>
	/// テキストの色を全テキストぶん変更
	/// </summary>
	/// <param name="in_textColor">色のパターン</param>
	public void SetColor(TextColor in_textColor)
	{
		for(int i=0; i<transform.childCount; i++)
		{
			Transform texts = transform.FindChild("0"+i+"_Text");

			UIWidget texColor = texts.GetComponent<UIWidget>();
			if(texColor == null)
			{
				continue;
			}

			switch(in_textColor)
			{
			case TextColor.WHITE:
				texColor.color = new Color(1.0f, 1.0f, 1.0f);
				break;
			case TextColor.BLUE:
				texColor.color = new Color(60/255f, 170/255f, 245/255f);
				break;
			case TextColor.ORANGE:
				texColor.color = new Color(255/255f, 150/255f, 30/255f);
				break;
			case TextColor.GREEN:
				texColor.color = new Color(120/255f, 200/255f, 65/255f);
				break;
			case TextColor.PINK:
				texColor.color = new Color(255/255f, 120/255f, 170/255f);
				break;
			}
		}
	}
	
	/// <summary>
	/// 子を動かす
	/// </summary>
	/// <param name="in_addX">加算値</param>
	private void Move(float in_addX)
	{
		Vector3 position;

		int max = transform.childCount;
		// moveVal is -1 for LEFT and +1 for RIGHT; positions change by -in_addX * moveVal, so LEFT
		// labels move toward +x and RIGHT labels toward -x.
		float moveVal = 1f;	//向きによって移動値の方向を変えるときに使用
		if(direction == Direction.LEFT)
		{
			moveVal *= -1f;
		}

		//一番後ろのテキストのPositionを取得->加算して新しい値に代入
		float insertPos = tailEndText.localPosition.x + textWidthOnce * moveVal;
		

		for(int i=0; i<max; i++)
		{
			//テキストを1個ずつ動かすため毎フレームFindChildを呼び出している
			Transform text = transform.FindChild("0"+i+"_Text");

			position = text.localPosition;
			position.x -= in_addX * moveVal;
			text.localPosition = position;

			if(direction == Direction.LEFT)
			{
				// LEFT wraps a label once it passes Screen.width plus three widths, e.g. 1080 +
				// 1350 = 2430; RIGHT wraps a label below -1350 with the default width.
				if(text.localPosition.x > Screen.width + textWidthOnce * 3)
				{
					position = text.localPosition;
					position.x = insertPos;
					text.localPosition = position;

					// The wrapped label becomes the new tail, so the next label to wrap is placed
					// behind it.
					tailEndText = text;
				}
			}
			else if(direction == Direction.RIGHT)
			{
				if(text.localPosition.x < -textWidthOnce * 3)
				{
					position = text.localPosition;
					position.x = insertPos;
					text.localPosition = position;

					tailEndText = text;
				}
			}
		}
	}

	/// <summary>
	/// 終了アニメーション
	/// </summary>
	private void MoveFinish()
	{
		// A new TweenPosition is added each time this runs; switching to WAIT at the end means it
		// runs once per SetMoveFinish.
		TweenPosition tweenPosition = gameObject.AddComponent<TweenPosition>();
		float moveVal = 1f;
		if(direction == Direction.RIGHT)
		{
			moveVal *= -1f;
		}

		if(tweenPosition != null)
		{
			//移動量
			Vector3 from = transform.localPosition;
			Vector3 to = from;
			// The target x is the width times the child count in the finish direction, e.g. 4
			// children gives 1800 for LEFT or -1800 for RIGHT, whatever the starting x.
			to.x = textWidthOnce * transform.childCount * moveVal;

			tweenPosition.enabled = false;
			tweenPosition.Reset();
			tweenPosition.method = UITweener.Method.Linear;
			tweenPosition.style = UITweener.Style.Once;
			tweenPosition.from = from;
			tweenPosition.to = to;
			tweenPosition.delay = 0.0f;
			tweenPosition.duration = 1.0f;
			tweenPosition.eventReceiver = gameObject;
			// After its one-second run, the tween calls OnMoveFinished on this object by name,
			// which sets END.
			tweenPosition.callWhenFinished = "OnMoveFinished";
			tweenPosition.enabled = true;
		}

		SetProgress(Progress.WAIT);
	}

	/// <summary>
	/// 終了アニメーションの終わり
	/// </summary>
	private void OnMoveFinished()
	{
		SetProgress(Progress.END);
	}
}
