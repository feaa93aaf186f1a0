using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ポップコーンパーティクル発射装置.
/// </summary>
public class Event06_PopcornEffectEmitter : common_Controller
{
	/// <summary>
	/// 発射音.
	/// </summary>
	public AudioClip	seEmitParticle;
	/// <summary>
	/// スプライトの参照Atlas.
	/// </summary>
	public UIAtlas		atlas;
	/// <summary>
	/// 再生に利用するスプライト.
	/// </summary>
	public List<string>	spriteNameList;
	/// <summary>
	/// ループ稼働するかのフラグ.
	/// </summary>
	public bool			isPlayLoop;
	/// <summary>
	/// ループ再生させない場合に稼働する時間.
	/// </summary>
	public float		emitterLifespan;
	/// <summary>
	/// ポップコーン生成最大数.
	/// </summary>
	public int			emitCount;
	/// <summary>
	/// １発あたりに何個のポップコーンを発射するか.
	/// </summary>
	public int			shotCount;
	/// <summary>
	/// ポップコーンの寿命.
	/// </summary>
	public float		lifespan;
	/// <summary>
	/// 発射間隔時間.
	/// </summary>
	public float		emitInterval;
	/// <summary>
	/// 発射時のランダム発射範囲.
	/// </summary>
	public Vector2		emitRange;
	/// <summary>
	/// ポップコーン発射に最小値.
	/// </summary>
	public Vector2		minPower;
	/// <summary>
	/// ポップコーン発射に最大値.
	/// </summary>
	public Vector2		maxPower;
	/// <summary>
	/// Yの移動量に対してのマイナス処理.
	/// </summary>
	public float		gravity;
	/// <summary>
	/// 初期Depth.
	/// </summary>
	public int			depth;
	/// <summary>
	/// ポップコーンの落下フラグ建った時に加算するdepth.
	/// </summary>
	public int			fallDepthAdd;
	/// <summary>
	/// ポップコーンの落下時の表示オブジェクト回転フラグ.
	/// </summary>
	public bool			isDirectionFace;
	/// <summary>
	/// フェードアウトフラグ.
	/// </summary>
	public bool			isFadeOut;
	/// <summary>
	/// フェードアウトのカーブ.
	/// </summary>
	public float		fadeOutControlPoint;

	/// <summary>
	/// ポップコーンのインスタンスリスト.
	/// </summary>
	private List<Event06_PopcornEffect>	effectList;
	/// <summary>
	/// 何かのポップコーンが稼働中かのフラグ.
	/// 一つも動いていない場合にループを止める場合に利用.
	/// </summary>
	private bool			isEmitterEnable;
	/// <summary>
	/// 発射間隔用の時間計測.
	/// </summary>
	private float			emitTimer;
	/// <summary>
	/// 発射装置寿命.
	/// </summary>
	private float			emitterTimer;


	private void Start()
	{
		SetActive();
	}

	/// <summary>
	/// パーティクル発射装置の初期化.
	/// </summary>
	public void SetActive()
	{
		if( effectList == null )
		{
			effectList = new List<Event06_PopcornEffect>();

			isEmitterEnable		= true;
			emitTimer			= 0.0f;

			emitterTimer		= 0.0f;

			// 指定数分のポップコーン演出クラス作る.
			for( int i = 0; i < emitCount; i++ )
			{
				GameObject obj = InstantiateObjects( "Prefabs/2_TourEventItem/ReleaseEvent/Event06/", Event06_PopcornEffect.PREFAB_NAME, gameObject );
				Event06_PopcornEffect effect = obj.GetComponent<Event06_PopcornEffect>();
				effectList.Add( effect );
				obj.name = "PopcornEffect_" + i.ToString().PadLeft( 2, '0' );
				obj.SetActive( false );
			}
		}
	}

	/// <summary>
	/// 更新.
	/// </summary>
	private void Update()
	{
		if( isPlayLoop == false )
		{
			// ループしない場合は、寿命時間で停止させる.
			emitterTimer += Time.deltaTime;
			if( isEmitterEnable == true && emitterTimer > emitterLifespan )
			{
				isEmitterEnable = false;
			}
		}

		if( isEmitterEnable == true && effectList != null )
		{
			// 発射までの時間カウント.
			emitTimer += Time.deltaTime;

			if( emitTimer > emitInterval )
			{
				emitTimer = 0.0f;

				// 発射数ループして対象のポップコーンを飛ばす、発射数が0以下でも最低1発は発射する.
				for( int i = 0; i < shotCount || i == 0; i++ )
				{
					// 空いているポップコーンインスタンスを探す.
					Event06_PopcornEffect fitEffect = null;
					foreach( Event06_PopcornEffect effect in effectList )
					{
						if( effect.IsEnable() == false )
						{
							fitEffect = effect;
							break;
						}
					}

					// エフェクトが取得できている場合に再生処理を行う.
					if( fitEffect != null )
					{
						// パラメータをエフェクトに設定していく.
						SetEffectParam( fitEffect );
					}
				}
			}
		}
	}

	/// <summary>
	/// 発射処理.
	/// </summary>
	/// <param name="in_effect">In_effect.</param>
	private void SetEffectParam( Event06_PopcornEffect in_effect )
	{
		int idx			= Random.Range( 0, spriteNameList.Count );
		string fitSprite	= spriteNameList[idx];

		Vector2 fitHalf	= emitRange;		// ランダムの可動範囲は中央を基準に進んでいく.
		fitHalf.x = fitHalf.x / 2.0f;
		fitHalf.y = fitHalf.y / 2.0f;

		Vector2 start;
		start.x = Random.Range( -fitHalf.x, fitHalf.x );
		start.y = Random.Range( -fitHalf.y, fitHalf.y );

		Vector2 power;
		power.x = Random.Range( minPower.x, maxPower.x );
		power.y = Random.Range( minPower.y, maxPower.y );

		if( Random.Range( 0, 100 ) % 2 == 0 )
		{
			power.x = -power.x;
		}

		// 上記で作ったパラメータを設定して、エフェクト開始.
		in_effect.Play
		(
			atlas,
			fitSprite,
			start,
			power,
			lifespan,
			gravity,
			depth,
			fallDepthAdd,
			isDirectionFace,
			isFadeOut,
			fadeOutControlPoint
		);

		// 発射SEを流す.
		if( seEmitParticle != null )
		{
			playSE( seEmitParticle );
		}
	}
}
