/*
 * Plays a spark that flies from a base point toward a random target while it spins, rescales and
 * fades over a random time, then replays. SetActive rolls all random values and starts the run,
 * and Update animates it. Once the run ends and the delay has passed, Update calls SetActive
 * again, either every time or only when nothing has played yet, as isPlayOnce decides.
 */
using UnityEngine;

/// <summary>
/// 孵化演出中に飛び散る火花のエフェクト.
/// </summary>
public class Event06_SparkEffect : EventSparkEffect
{

	/// <summary>
	/// 一回のみ有効な設定か.
	/// </summary>
	public bool		isPlayOnce;
	/// <summary>
	/// オブジェクトの親.
	/// </summary>
	public Transform	transformSanta;
	/// <summary>
	/// オブジェクトの親からのどれだけ動かすか.
	/// </summary>
	public Vector2		addPostion;
	/// <summary>
	/// 再生遅延時間.
	/// </summary>
	public float		delay;

	/// <summary>
	/// 遅延時間測定用.
	/// </summary>
	private float		delayTimer;

	/// <summary>
	/// 親オブジェクトのスケール.
	/// </summary>
	private Vector2		parentScale;
	/// <summary>
	/// 再生回数.
	/// </summary>
	private int			playCount;
	
	/// <summary>
	/// 初期化.
	/// </summary>
	public override void SetActive()
	{
		// With a Santa transform, the base point follows its local position plus addPostion and
		// takes its scale; without one, basePosition is kept and the scale is one.
		if( transformSanta != null )
		{
			Vector3 fitPosition	= Vector3.zero;
			fitPosition.x		+= transformSanta.localPosition.x + addPostion.x;
			fitPosition.y		+= transformSanta.localPosition.y + addPostion.y;
			parentScale			= transformSanta.localScale;
			basePosition		= fitPosition;
		}
		else
		{
			parentScale			= Vector3.one;
		}

		transform.localPosition = basePosition;

		time = Random.Range( minTime, maxTime );

		// x always goes in the positive direction within moveRange, while y is flipped below with
		// about a one-in-two chance; both are then shifted by the base point.
		target.x = Random.Range( 0.0f, moveRange.x );
		target.y = Random.Range( 0.0f, moveRange.y );

		roll		= Random.Range( minRoll, maxRoll );

		baseScale	= Random.Range( minStartScale, maxStartScale );
		endScale	= Random.Range( minEndScale, maxEndScale );

		alpha		= Random.Range( minAlpha, maxAlpha );

		if( Random.Range( 0, 1000 ) < 500 ){
			target.y *= -1;
		}
		target.x	+= basePosition.x;
		target.y	+= basePosition.y;

		if( Random.Range( 0, 1000 ) < 500 ){
			roll *= -1;
		}

		transform.localScale = new Vector2( baseScale * parentScale.x, baseScale * parentScale.y );

		timer = 0.0f;

		animationImage.alpha = alpha;
		isAnimationRuntime = true;

		playCount++;
	}

	/// <summary>
	/// 毎フレーム処理.
	/// </summary>
	protected override void Update()
	{
		if( isAnimationRuntime == true )
		{
			timer = timer + Time.deltaTime;

			if( timer < time )
			{
				//デモ演出用
				float rate = timer / time;

				//移動
				Vector2 vPos = transform.localPosition;

				// Each frame moves by rate times the distance still left. For example, at rate 0.5
				// the spark covers half of what remains, so it closes in faster as time runs on.
				vPos.x = vPos.x + ( target.x - transform.localPosition.x ) * rate;
				vPos.y = vPos.y + ( target.y - transform.localPosition.y ) * rate;

				transform.localPosition = vPos;

				//回転
				transform.Rotate( 0, 0, roll );

				//拡大
				float fitScale = baseScale + ( endScale - baseScale ) * rate;
				// During the run, the scale is multiplied by the parent's scale taken at
				// SetActive.
				vPos.x = fitScale * parentScale.x;
				vPos.y = fitScale * parentScale.y;
				transform.localScale = vPos;

				//透過する
				animationImage.alpha = alpha - alpha * rate;
			}
			else
			{
				transform.localPosition = target;
				transform.localScale = new Vector2( endScale, endScale );
				animationImage.alpha = 0.0f;
				isAnimationRuntime = false;
			}

		}
		else
		if( delayTimer > delay )
		{
			bool isPlay = false;

			// Playback starts when isPlayOnce is off, or when it is on and playCount is still 0.
			isPlay |= ( isPlayOnce == false );
			isPlay |= ( isPlayOnce == true && playCount < 1 );

			if( isPlay == true )
			{
				SetActive();
			}
		}
		else
		{
			// delayTimer is never reset, so once the delay has passed, each later replay starts on
			// the first idle frame.
			delayTimer += Time.deltaTime;
		}
	}
}
