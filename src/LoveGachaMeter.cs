/*
 * Animates a love meter. Several heart textures repeatedly grow and fade in a pulse loop, and a
 * separate heart's material receives a shimmer value. Every frame, LoveGachaMeter copies its
 * Inspector settings into LoveMeterAnimation's static fields, so all pulses share one scale step,
 * fade step, duration, wait and start color. It then advances each pulse by one frame. Setting
 * resetFlag restarts every pulse and the shimmer phase.
 */
using UnityEngine;
using System;

[Serializable]
public class LoveMeterAnimation {

	/// <summary>
	/// Shared by all instances and overwritten each frame by LoveGachaMeter.Update.
	/// </summary>
	public static float addScaleAll = 0;
	public static float addAlphaAll = 0;
	public static int limitTimeAll = 0;
	public static int waitTimeAll = 0;
	public static Color colorAll;


	[SerializeField]
	private UITexture texture;

	[SerializeField]
	private int startWaitTime;

	private Vector3 baseTransform;

	private bool move_fg;
	private int limit;
	private int wait;
	private Color color;
	private Vector3 vec;

	public void Init()
	{
		baseTransform = texture.transform.localScale;
		Reset();
		// Replaces the wait set by Reset so the first pulse uses this element's own delay; later
		// cycles use the shared waitTimeAll.
		wait = startWaitTime;
	}

	public void ReStart()
	{
		Reset();
		wait = startWaitTime;
	}

	public void Reset()
	{
		vec = baseTransform;
		color = colorAll;
		limit = limitTimeAll;
		wait = waitTimeAll;
		move_fg = false;

		texture.transform.localScale = vec;
		texture.color = color;

	}

	public void AnimationFrame()
	{
		// Counts in frames, not seconds: the wait drops by one per call, and once it reaches zero
		// the pulse starts moving.
		if( wait > 0 )
		{
			wait--;
		}
		else if( wait <= 0 )
		{
			move_fg = true;
			wait = 0;
		}

		if( move_fg )
		{
			vec.x += addScaleAll;
			vec.y += addScaleAll;
			vec.z += addScaleAll;

			color.a -= addAlphaAll;

			// For example, with limitTimeAll 30 the texture grows for 29 shown frames. The 30th
			// step is replaced by Reset, which returns it to base scale and start color and
			// restarts the waitTimeAll delay.
			limit--;
			if( limit <= 0 )
			{
				limit = 0;
				Reset();
			}
		}

		texture.transform.localScale = vec;
		texture.color = color;
	}

}

public class LoveGachaMeter : MonoBehaviour {

	//アニメーションについて
	[Header("--エフェクト用--------")]
	[SerializeField]
	private float addScaleAll;
	[SerializeField]
	private float addAlphaAll;
	[SerializeField]
	private int limitTimeAll;
	[SerializeField]
	private int waitTimeAll;
	[SerializeField]
	private Color colorAll;

	[SerializeField]
	private LoveMeterAnimation[] loveMeterAnimation;

	[SerializeField]
	private GameObject loveObject;
	[SerializeField]
	private bool resetFlag;

	[SerializeField]
	private float loveHeartAddAlpha;

	private Material material;
	private float pikaPikaRate;
	
	private float rate;
	public float aberration;

	private float add;
	// Use this for initialization
	void Start () 
	{
		// The shimmer phase starts at aberration, so meters with different values pulse out of
		// step.
		rate = aberration;
		add = 0.04f;

		//ハートのアニメーションを初期化する
		for( int i = 0; i < loveMeterAnimation.Length; ++ i )
		{
			// Start runs before the first Update, so this Reset reads whatever the static fields
			// already hold, not this component's settings.
			loveMeterAnimation[i].Init();

		}
	}
	// Update is called once per frame
	void Update () 
	{
		LoveMeterAnimation.addScaleAll = addScaleAll;
		LoveMeterAnimation.addAlphaAll = addAlphaAll;
		LoveMeterAnimation.limitTimeAll = limitTimeAll;
		LoveMeterAnimation.waitTimeAll = waitTimeAll;
		LoveMeterAnimation.colorAll = colorAll;



		for( int i = 0; i < loveMeterAnimation.Length; ++ i )
		{
			//ハートのアニメーションを更新する
			loveMeterAnimation[i].AnimationFrame();
		}

		//マテリアルが取れてないなら
		if( material == null )
		{

			var _mr = loveObject.GetComponent<MeshRenderer>();
			// Fetched on the first Update and then cached; materials[0] is this renderer's own
			// material instance.
			material = _mr.materials[0];
		}

		LoveHeartAnimation();
	}


	/// <summary>
	/// ラブハートアニメーションの更新
	/// </summary>
	private void LoveHeartAnimation()
	{
		//ラブハートのアニメーションをつける
		//ハートがぴかぴかしているようなやつ
		rate += loveHeartAddAlpha;
		
		// Wrapping at about π keeps Sin(rate) non-negative, so the level below stays between 1 and
		// 2.
		if(rate > 3.14f){
			rate = 0.0f;
		}

		//初期化の処理
		if( resetFlag ) 
		{
			for( int i = 0; i < loveMeterAnimation.Length; ++ i )
			{

				//ハートのアニメーションを初期化する
				loveMeterAnimation[i].ReStart();

			}
			resetFlag = false;
			rate = 0.0f;
		}

		// For example, rate 1.57 gives about 2.0, the brightest point, and rate 0 gives 1.0.
		pikaPikaRate = 1.0f + 1.0f * Mathf.Sin(rate);
		material.SetFloat("_PikaPikaLevel", pikaPikaRate);



		
	}
}
