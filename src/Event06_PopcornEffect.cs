using UnityEngine;

/// <summary>
/// ポップコーンの表示演出.
/// </summary>
public class Event06_PopcornEffect : common_Controller
{
	/// <summary>
	/// プレハブ名.
	/// </summary>
	public const string PREFAB_NAME	= "Event06_PopcornEffect";

	/// <summary>
	/// スプライト.
	/// </summary>
	public UISprite	sprite;
	/// <summary>
	/// 稼働フラグ.
	/// </summary>
	private bool	isEnable;
	/// <summary>
	/// 移動量.
	/// </summary>
	private Vector2	power;
	/// <summary>
	/// 生存時間.
	/// </summary>
	private float	lifespan;
	/// <summary>
	/// Yの移動量に対してマイナスの処理.
	/// </summary>
	private float	gravity;
	/// <summary>
	/// 落下フラグが建った時にスプライトに加算するDepth.
	/// </summary>
	private int		fallDepthAdd;
	/// <summary>
	/// 落下フラグ.
	/// </summary>
	private bool	isFall;
	/// <summary>
	/// 進行方法に応じて、表示オブジェクトを回転させるか.
	/// </summary>
	private bool	isDirectionFace;
	/// <summary>
	/// フェードアウトするか.
	/// </summary>
	private bool	isFadeOut;
	/// <summary>
	/// フェードアウトするカーブの関数パラメータ.
	/// </summary>
	private float	fadeOutControlPoint;
	/// <summary>
	/// 時間計測用.
	/// </summary>
	private float	timer;

	/// <summary>
	/// パラメータからエフェクトを再生する.
	/// </summary>
	/// <param name="in_atlas">使用するAtlas.</param>
	/// <param name="in_spriteName">使用するスプライト.</param>
	/// <param name="in_start">開始座標.</param>
	/// <param name="in_power">移動量.</param>
	/// <param name="in_lifespan">生存時間.</param>
	/// <param name="in_gravity">Yの移動量に対して行うマイナス処理.</param>
	/// <param name="in_depth">初期Depth.</param>
	/// <param name="in_fallDepthAdd">落下フラグが建った時のスプライトの加算するDepth.</param>
	/// <param name="in_isDirectionFace">進行方法に応じたオブジェクトの回転を有効にするか.</param>
	/// <param name="in_isFadeOut">フェードアウトを有効にするか.</param>
	/// <param name="in_fadeOutControlPoint">フェードアウトのカーブ.</param>
	public void Play
	(
		UIAtlas in_atlas,
		string in_spriteName,
		Vector2 in_start,
		Vector2 in_power,
		float in_lifespan,
		float in_gravity,
		int in_depth,
		int in_fallDepthAdd,
		bool in_isDirectionFace,
		bool in_isFadeOut,
		float in_fadeOutControlPoint
	)
	{
		sprite.atlas		= in_atlas;
		sprite.spriteName	= in_spriteName;
		sprite.depth		= in_depth;
		sprite.MakePixelPerfect();

		power				= in_power;
		lifespan			= in_lifespan;
		gravity				= in_gravity;
		fallDepthAdd		= in_fallDepthAdd;
		isFall				= false;
		isDirectionFace		= in_isDirectionFace;
		isFadeOut			= in_isFadeOut;
		fadeOutControlPoint	= in_fadeOutControlPoint;

		transform.localPosition	= in_start;
		transform.rotation		= Quaternion.identity;

		timer				= 0.0f;
		isEnable			= true;

		// 初期の早いタイミングでアクティブを建てて、非同期処理を防ぐ.
		gameObject.SetActive( true );
	}

	/// <summary>
	/// エフェクトの生存判定.
	/// </summary>
	/// <returns><c>true</c> 稼働中 <c>false</c> それ以外.</returns>
	public bool IsEnable()
	{
		return isEnable;
	}

	/// <summary>
	/// 更新.
	/// </summary>
	private void Update()
	{
		if( isEnable == true )
		{
			// エフェクトの制御
			Vector3 pos = transform.localPosition;
			pos.x += power.x;
			pos.y += power.y;
			transform.localPosition = pos;

			// マイナス処理
			power.y -= gravity;

			// 最初に0以下になったら落下処理に切り替える.
			if( isFall == false && power.y < 0.0f )
			{
				isFall = true;

				// Depthを落下用に加算.
				sprite.depth += fallDepthAdd;
			}

			// 落下、上昇に応じた、オブジェクトの回転処理.
			if( isDirectionFace == true )
			{
				float fitRollDegree = Mathf.Atan2( power.y, power.x );
				fitRollDegree = fitRollDegree / Mathf.PI * 180.0f + 270.0f;		// ラジアンから角度に変換した上で、機体の向きの補正をプラスする.
				transform.rotation = Quaternion.Euler( 0.0f, 0.0f, fitRollDegree );
			}

			if( isFadeOut == true )
			{
				// フェード処理.
				float fadeOutRatio =  1.0f / lifespan * timer;
				float alpha = CalculationSplinePoint( 1.0f, 0.0f, fadeOutControlPoint, fadeOutRatio );
				alpha = Mathf.Clamp( alpha, 0.0f, 1.0f );
				sprite.alpha = alpha;
			}

			// 寿命判定.
			timer += Time.deltaTime;
			if( timer > lifespan )
			{
				timer = 0.0f;
				gameObject.SetActive( false );
				isEnable = false;
			}
		}
	}

	/// <summary>
	/// 曲線に応じた係数パラメータを0〜1.0で返すメソッド.
	/// </summary>
	/// <returns>係数.</returns>
	/// <param name="in_start">開始.</param>
	/// <param name="in_end">終了.</param>
	/// <param name="in_control">カーブのパラメータ. 0で始点のカーブ 1.0で指定なし.</param>
	/// <param name="in_t">参照係数 0.0〜1.0.</param>
	private float CalculationSplinePoint( float in_start, float in_end, float in_control, float in_t )
	{
		return Mathf.Pow( 1.0f - in_t, 2 ) * in_start + 2 * in_t * (1.0f - in_t) * in_control + Mathf.Pow( in_t, 2 ) * in_end;
	}
}
