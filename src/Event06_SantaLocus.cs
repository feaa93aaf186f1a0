using UnityEngine;

/// <summary>
/// サンタ曳航引き軌跡用パーティクルエミッター.
/// </summary>
public class Event06_SantaLocus : SBRBehaviour
{
	/// <summary>
	/// 参照するパーティクル.
	/// </summary>
	public ParticleEmitter		particleEmitter;
	/// <summary>
	/// 親オブジェクト.
	/// </summary>
	public Transform			parent;
	/// <summary>
	/// 元となるパーティクルの参照.
	/// </summary>
	private float			baseMinScale;
	/// <summary>
	/// 元となるパーティクルの参照.
	/// </summary>
	private float			baseMaxScale;
	
	/// <summary>
	/// 初期化.
	/// </summary>
	private void Awake()
	{
		if( particleEmitter != null )
		{
			baseMinScale				= particleEmitter.minSize;
			baseMaxScale				= particleEmitter.maxSize;
		}
	}

	/// <summary>
	/// 毎フレーム処理.
	/// </summary>
	private void Update()
	{
		if( particleEmitter != null )
		{
			float fitScale				= ( parent.transform.localScale.x + parent.transform.localScale.y ) / 2.0f;
			fitScale					= ( fitScale < 0.2f )?0.2f:fitScale;
			particleEmitter.minSize		= baseMinScale * fitScale;
			particleEmitter.maxSize		= baseMaxScale * fitScale;
		}
	}
}
