/*
 * Plays the evolution animation as a small state machine held in syori_status. setActive takes
 * over the character sprite and the material objects and moves them into place, and the first
 * material's move-end callback, setMoveEnd, starts SYORI_CALL_FLASH. In that state Update spawns
 * one effect per material every effect_interval seconds. Callbacks from the effects and from the
 * rotate component then spin the sprite, swap in the new image and start the final flash, while
 * Update times the flash and the detail modal. Closing the modal reopens the evolution detail
 * screen for the evolved character and destroys this panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class band_Controller_evolvResult : common_Controller {

	//処理番号
	private const int SYORI_CALL_FLASH = 1;
	private const int SYORI_FLASH_CALLED = 2;
	private const int SYORI_CALL_CHARA_FLASH = 3;
	private const int SYORI_START_MODAL = 4;
	private const int SYORI_WAIT_END = 5;
	private const int SYORI_END = 9;
	//目立たせるスプライトの可視プライオリティ
	private const int SPRITE_DEPTH = 25;

	private Transform charaObject;
	private CharaInfo mychara;//進化後
	private CharaInfo chara_before;//進化前
	
	public AudioClip se_effect;
	public GameObject modal_Detail;
	public GameObject evolvEffect_last;
	public GameObject[] evolvEffects;
	public GameObject evolvEffect_CharaFlash;//キャラの背景が光るやつ
	
	public float effect_interval = 0.5f;//何秒に一回作り出すか
	/// <summary>
	/// eff_makenums holds, for each material, the index into evolvEffects to spawn; with n
	/// materials, evolvEffects and evolv_item_positions need at least n entries.
	/// </summary>
	private int eff_make_max;//何回作るか
	private int eff_make_index;
	private float keika_time;
	private List<int> eff_makenums;
	
	private bool first_recvFlash;

	public Vector2 evolv_chara_position;
	public Vector2[] evolv_item_positions;
	public Vector2 evolv_chara_last_position;

	GameObject[] item_objects;
	private Vector3 chara_pos_org;//最初のキャラ位置
	/// <summary>
	/// Stays 0 until setMoveEnd, so Update does nothing while the objects are still moving.
	/// </summary>
	private int syori_status = 0;

	public AudioClip se_evolv;

	public void setActive(CharaInfo i_chara_n, CharaInfo i_chara_b,Transform chr_obj,GameObject[] item_objs){
		stopMusic ();
		item_objects = item_objs;
		mychara = i_chara_n;
		chara_before = i_chara_b;
		charaObject = chr_obj;
		ObjectChange_MyChild (charaObject);
		SetSpriteDepth();

		eff_makenums = new List<int>();
		eff_make_max = 0;
		charaObject.GetComponent<common_MoveItem> ().MoveTo (evolv_chara_position);
		bool is_first = true;
		for (int i = 0; i < item_objects.Length; i++) {
			ObjectChange_MyChild(item_objects[i].transform);
			// Only the first material gets the setMoveEnd callback, so the sequence starts once
			// rather than once per object.
			if(is_first){
				item_objects[i].GetComponent<common_MoveItem>().callObj = gameObject;
				item_objects[i].GetComponent<common_MoveItem>().callBackString = "setMoveEnd";
				is_first = false;
			}
			item_objects[i].GetComponent<common_MoveItem>().MoveTo(evolv_item_positions[i]);
			eff_make_max++;
			eff_makenums.Add(i);
		}
	}

	private void ObjectChange_MyChild(Transform i_child)
	{
		i_child.parent = this.transform;
		i_child.localPosition = new Vector3(i_child.localPosition.x,i_child.localPosition.y,-50);
	}

	private void SetSpriteDepth()
	{
		//Charaの目立たせるスプライトをメインスプライトより前に表示
		charaObject.transform.FindChild ("Button/Background").GetComponent<UISprite> ().depth = SPRITE_DEPTH;
		charaObject.transform.FindChild ("tween/sprite").GetComponent<UITexture> ().depth = SPRITE_DEPTH;
		charaObject.transform.FindChild ("tween/sprite2").GetComponent<UITexture> ().depth = SPRITE_DEPTH;
	}

	public void setMoveEnd(){
		eff_make_index = 0;
		keika_time = 0;
		first_recvFlash = true;
		syori_status = SYORI_CALL_FLASH;
	}
	
	void Update()
	{
		if(syori_status == SYORI_CALL_FLASH)
		{
			keika_time += Time.deltaTime;
			// Example: with effect_interval 0.5 and 3 materials, effects spawn just after 0.5, 1.0
			// and 1.5 s, and the next tick, near 2.0 s, switches to SYORI_FLASH_CALLED.
			if(keika_time > effect_interval)
			{
				keika_time = 0;
				if(eff_make_index < eff_make_max)
				{
					makeEffect (evolvEffects[eff_makenums[eff_make_index]]);
					eff_make_index ++;
				}
				else
				{
					syori_status = SYORI_FLASH_CALLED;
				}
			}
		}
		else if(syori_status == SYORI_FLASH_CALLED)
		{
			//何か呼ばれるまで待機
		}
		else if(syori_status == SYORI_CALL_CHARA_FLASH)
		{
			keika_time += Time.deltaTime;
			if(keika_time > 0.3f)
			{
				makeCharaFlash ();
				keika_time = 0;
				syori_status = SYORI_START_MODAL;
			}
		}
		else if(syori_status == SYORI_START_MODAL)
		{
			keika_time += Time.deltaTime;
			// 0.75 s after the character flash the modal appears; SYORI_END then idles until one
			// of the modal's buttons calls back.
			if(keika_time > 0.75f)
			{
				setLastMove ();
				syori_status = SYORI_END;
			}
		}
		else if(syori_status == SYORI_END)
		{
			//何もしない
		}
	}
	
	private void makeEffect(GameObject effect)
	{
		Instantiate(effect);
		// Instantiate names the copy with a "(Clone)" suffix, which Find uses to get it; local
		// position and scale are saved before reparenting and written back afterwards, so they
		// keep the prefab's values under this panel.
		Transform effctransform = GameObject.Find (effect.name + "(Clone)").transform;
		Vector3 t_pos = effctransform.localPosition;
		Vector3 t_scale = effctransform.localScale;
		effctransform.parent = transform;
		effctransform.localPosition = t_pos;
		effctransform.localScale = t_scale;
		effctransform.GetComponent<Common_AnimateTexture>().call_obj = gameObject;
		effctransform.GetComponent<Common_AnimateTexture>().active_flg = true;
		playSE (se_effect);
		// eff_make_index is read before Update increments it, so the material object for the
		// effect just spawned is destroyed.
		Destroy (item_objects[eff_make_index]);
	}
	
	public void recvEndFlash()
	{
		// Only the first flash callback starts a rotation. The turn count is capped at 3: 2
		// materials give 2*360-180 = 540 degrees, and 5 give 900.
		if(first_recvFlash)
		{
			int a = eff_make_max;
			if(a > 3)
			{
				a = 3;
			}
			charaObject.GetComponent<common_RotateItem>().setActive((float)(a * 360 - 180),gameObject);
			first_recvFlash = false;
		}
	}

	public void recvRotate_Harf()
	{
		// The second spin uses whole turns capped at 6, so 4 materials give 1440 degrees; the
		// evolved image requested here is placed on tween/sprite by setImageData when it arrives.
		int a = eff_make_max;
		if(a > 6)
		{
			a = 6;
		}
		getImageData ("Images/Chara/",mychara.getImage_name () + ".png",mychara.version);
		// recvRotate_End is set as the callback for this second rotation.
		charaObject.GetComponent<common_RotateItem>().callBackName = "recvRotate_End";
		charaObject.GetComponent<common_RotateItem>().setActive ((float)(a * 360),gameObject);
		
		Instantiate (evolvEffect_last);
		Transform effctransform = GameObject.Find (evolvEffect_last.name + "(Clone)").transform;
		Vector3 t_pos = effctransform.localPosition;
		Vector3 t_scale = effctransform.localScale;
		effctransform.parent = transform;
		effctransform.localPosition = t_pos;
		effctransform.localScale = t_scale;
		effctransform.GetComponent<Common_AnimateTexture>().active_flg = true;
	}

	public override void setImageData(Texture2D img)
	{
		charaObject.transform.FindChild ("tween/sprite").GetComponent<UITexture> ().mainTexture = img;
	}

	public void recvRotate_End()
	{
		// keika_time is reset so that the 0.3 s wait before makeCharaFlash counts from here.
		charaObject.GetComponent<Animation>().Play ();
		syori_status = SYORI_CALL_CHARA_FLASH;
		keika_time = 0;
	}

	private void makeCharaFlash()
	{
		string orginname = evolvEffect_CharaFlash.name;
		Instantiate(evolvEffect_CharaFlash);
		Transform effctCharaFlash = GameObject.Find (orginname + "(Clone)").transform;
		Vector3 t_pos = effctCharaFlash.localPosition;
		Vector3 t_scale = effctCharaFlash.localScale;
		effctCharaFlash.parent = transform;
		effctCharaFlash.localPosition = t_pos;
		effctCharaFlash.localScale = t_scale;
		//キャラセレクト画像取得
		Texture spriteTexture = charaObject.GetComponent<quest_MakeCharaSprite>().t_sprite.GetComponent<UITexture>().mainTexture;
		effctCharaFlash.FindChild ("plane").renderer.material.mainTexture = spriteTexture;
		effctCharaFlash.GetComponent<Animation>().Play();
	}

	private void setLastMove()
	{
		// Rotation is reset to zero in case the spin left an angle; then the detail modal scales
		// to 1 over 0.2 s while the sprite moves to its last position.
		charaObject.transform.localEulerAngles = Vector3.zero;
		modal_Detail.GetComponent<band_Controller_charaSelectModal>().setActive(mychara, 0, gameObject);
		modal_Detail.GetComponent<common_ScaleTo> ().ScaleTo (1, 0.2f);
		charaObject.GetComponent<common_MoveItem>().MoveTo(evolv_chara_last_position);
	}

	//call_back
	public void onRecvSelDecide()
	{
		deleteResult ();
	}

	public void onRecvSelBack()
	{
		deleteResult ();
	}

	private void deleteResult()
	{
		// Both modal buttons end here. Music stopped in setActive is started again, a fresh
		// 231_Panel_evolvDetail is set up for the evolved character under the same parent, and
		// this panel is destroyed along with the objects reparented to it.
		playBGM (0.5f);
		//進化オブジェクトを再度開く
		GameObject go = InstantiateObjects ("Prefabs/2_BandItems/", "231_Panel_evolvDetail",transform.parent.gameObject);
		go.GetComponent<band_Controller_evolvDetail>().setActive(mychara);
		//演出オブジェクトを削除する
		Destroy(gameObject);
	}
}
