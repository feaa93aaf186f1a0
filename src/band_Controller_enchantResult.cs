/*
 * Plays the result of a power-up. setActive stores the character before and after, stops the music
 * and lists the filled material slots. Update then advances syori_status through these steps: one
 * effect per filled slot at each effect_interval, a wait for recvEndFlash, the gauge start, and
 * finally a wait for onRecvSelBack and a mouse release. Closing hands control back to
 * 221_Panel_enchantDetail through resultAnime_End and destroys this panel.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// キャラクタの強化制御
/// </summary>
public class band_Controller_enchantResult : common_Controller {
	/*------------------------------------------------------------------------------------*/
	private const int SYORI_CALL_FLASH 		=	1;
	/// <summary>
	/// Update acts on CALL_FLASH, START and END; FLASH_CALLED and SET are waiting states, left only
	/// through recvEndFlash and onRecvSelBack.
	/// </summary>
	private const int SYORI_FLASH_CALLED 	=	2;
	private const int SYORI_START		 	=	3;
	private const int SYORI_SET				=	4;
	private const int SYORI_END			 	=	9;
	
	public 	int	event_id = 1001;
	
	/*------------------------------------------------------------------------------------*/
	private CharaInfo	chara_bk;			// 強化前のキャラクタ情報
	private CharaInfo	chara_news;			// 強化後のキャラクタ情報
	private int			setLevel;			// 最後に表示するレベル
	
	public Transform	t_parent;
	public Transform	t_charaInfo;
	
	public 	AudioClip	se_enhance;
	public 	AudioClip	se_effect;
	public 	AudioClip	se_gauge_move;

	
	private int			syori_status;
	
	private GameObject[] item_objects;						
	
	public float		effect_interval = 0.5f;
	public GameObject[] enchantEffects;
	private int			eff_make_index;
	private float 		keika_time;
	private List<int> 	eff_makenums;
	
	private GameObject	chara;
	private Vector3		chara_pos_org;
	
	void Start ()
	{
	}
	
	public	void	setActive(CharaInfo i_chara, CharaInfo i_chara_bk, GameObject i_charaobj, GameObject[] item_objs) {
		
		chara = i_charaobj;
		item_objects = item_objs;
		
		// BGM停止
		stopMusic();
		
		// キャラクター情報セット
		chara_news = i_chara;
		chara_bk = i_chara_bk;
		setExpBar(chara_bk, true);
		
		// 処理開始
		syori_status = SYORI_CALL_FLASH;
		
		// Make順設定
		eff_makenums = new List<int>();
		
		// A slot counts as filled when its button's itemID is not 0; its slot index also selects
		// the entry in enchantEffects.
		for(int i = 0; i < item_objects.Length; i++)
		{
			Messages.DebugLog(i + ":" + item_objects[i].GetComponent<band_MakeListButton_Det>().itemID + ":" + item_objects[i].GetComponent<band_MakeListButton_Det>().myItem.id + ":" + item_objects[i].GetComponent<band_MakeListButton_Det>().myItem.name);

			if(item_objects[i].GetComponent<band_MakeListButton_Det>().itemID != 0)
			{
				eff_makenums.Add(i);
			}
		}
		
		eff_make_index = 0;
		keika_time = 0;
	}
		
	/// <summary>
	/// Messageが登録しにくいので、ここで評価してきた強化素材によって実行処理を変える
	/// </summary>
	void Update () {
		
		checkEnd ();
		
		switch(syori_status)
		{
		case SYORI_CALL_FLASH:				// 強化フラッシュ実行する場合、エフェクト発動物を一個だして0.5秒おきに発動させる
			keika_time += Time.deltaTime;
			// Example: two filled slots and the 0.5 second interval give effects at roughly 0.5
			// and 1.0 seconds, and the switch to FLASH_CALLED at roughly 1.5 seconds.
			if(keika_time > effect_interval)
			{
				keika_time = 0;
				if(eff_make_index < eff_makenums.Count)
				{
					Messages.DebugLog("---MAKE + " + eff_makenums[eff_make_index] +" ----");
					// makeEffect reads eff_make_index, so the increment must come after it.
					makeEffect(enchantEffects[eff_makenums[eff_make_index]]);
					eff_make_index += 1;
				}
				else
				{
					syori_status = SYORI_FLASH_CALLED;
				}
			}
			break;
		case SYORI_START:
			playSE(se_enhance);
			setGaugeMove();
			UITweener.Begin<TweenPosition>(transform.FindChild("gauge_CharaExp").gameObject, 0.2f);
			syori_status = SYORI_SET;
			break;
		case SYORI_END:
			if(Input.GetMouseButtonUp(0))
			{
				deleteResult();
			}
			break;

		}
	}
	
	void makeEffect(GameObject effect)
	{
			Instantiate(effect);
		
			// Unity names the copy after the prefab with "(Clone)" appended, which is how the new
			// instance is found.
			Transform tmp_trans = GameObject.Find(effect.name + "(Clone)").transform;
			Vector3 tmp_pos   = tmp_trans.localPosition;
			Vector3 tmp_scale = tmp_trans.localScale;
			
			// Reassigning the parent keeps the world position, so the local position and scale are
			// restored afterwards.
			tmp_trans.parent = transform;
			tmp_trans.localPosition = tmp_pos;
			tmp_trans.localScale = tmp_scale;
			
			tmp_trans.GetComponent<Common_AnimateTexture>().call_obj = gameObject;
			tmp_trans.GetComponent<Common_AnimateTexture>().active_flg = true;
		
			playSE(se_effect);
		
			// The slot button for this effect is removed as the effect starts.
			Destroy(item_objects[eff_makenums[eff_make_index]]);		
	}
	
	/// <summary>
	/// 2回目のFlash通信終了時に2秒後処理を動かす
	/// </summary>
	public void recvEndFlash()
	{
		// 再生中であれば巻き戻し、そうでなければ再生する
		if(chara.GetComponent<Animation>().isPlaying) {
			// Each call either rewinds a playing animation or starts a stopped one.
			chara.GetComponent<Animation>().Rewind();
		} else {
			chara.GetComponent<Animation>().Play();
		}
		
		
		// Only a call made in FLASH_CALLED advances the state; other calls touch the animation
		// only.
		if(syori_status == SYORI_FLASH_CALLED)
		{
			syori_status = SYORI_START;
		}
	}
	
	/// <summary>
	/// スキップボタン(全体ボタン)を押した時の処理
	/// 経験値バー移動中、エフェクト表示中で処理が変わってくる
	/// </summary>
	public void onPushSkipButton()
	{
	}
	
	/// <summary>
	/// 結果を消す処理
	/// </summary>
	void deleteResult()
	{
		//BGM戻し
		playBGM(0.5f);
		
		// ListのButtonを削除する
		GameObject.Find("221_Panel_enchantDetail").GetComponent<band_Controller_enchantDetail>().resultAnime_End();

		Destroy (gameObject);
	}
	
	/// <summary>
	/// 経験値バー移動の開始処理
	/// </summary>
	void setGaugeMove()
	{
	}
	
	/// <summary>
	/// 経験値バー移動の終了のためのCALLBACK
	/// </summary>
	/// <param name="i_skip_flg"></param>
	public void endGaugeMove(bool i_skip_flg)
	{
	}
	
    /// <summary>
	/// キャラクタの成長した見た目のＯＢＪをつくって表示させる処理
	/// </summary>
	/// <param name="i_chara"></param>
	void dispCharaInfo(CharaInfo i_chara)
	{
		// The modal receives the current syori_status and this object.
		InstantiateObjects("Prefabs/2_BandItems/","MumonDetailModal",transform.parent.gameObject);
		transform.parent.FindChild("MumonDetailModal").GetComponent<band_Controller_charaSelectModal>().setActive(i_chara, syori_status, gameObject);
	}
	
    /// <summary>
	/// レベルアップ演出
	/// </summary>
	void makeLevelUpDirection(int i_level)
	{
		InstantiateObjects("Prefabs/2_BandItems/","LevelUpLabel",gameObject);

		// The level-up labels remove themselves after 1.5 seconds.
		transform.FindChild("LevelUpLabel").GetComponent<band_Controller_LevelUp>().setActive(1.5f, gameObject);
	}
	
	
	/// <summary>
	/// 戻る送信コールバック
	/// </summary>
	public void onRecvSelBack()
	{
		// Moves to END from any state, after which a mouse release closes the panel.
		syori_status = SYORI_END;
	}
	
	/// <summary>
	/// 経験値バーの設定
	/// </summary>
	void setExpBar(CharaInfo i_chara, bool first_flg)
	{
	}
}
