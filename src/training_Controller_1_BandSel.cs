/*
 * Runs a rotating ring of band logos that the user spins by dragging to pick a band. The chosen
 * band's characters appear beside the ring. setActive resets the screen. When
 * gameConfig.endTutorialMode is set, band assets are checked first and execStart runs once they
 * are ready. Each frame, Update does one of two things. Right after setup it auto-spins to the
 * band remembered in SelectStageData.band_id. Afterwards it reads drag input. It then decays the
 * spin, snaps the ring onto the front logo, and every 0.33 s shows the band now in front. Decide
 * either confirms an open band or, for a locked band, runs an enroll modal first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class training_Controller_1_BandSel : common_Controller {

	private const float CHECK_INTERVAL = 0.33f;
	private const float CHECK_INTERVAL_FST = 0.50f;
	
	private const string BANDSEL_PRFB_NAME = "111_BandSelBandInfo";

	private int band_id;
	/// <summary>
	/// Gates all per-frame ring and input handling; set only when tutorial mode has ended, and
	/// cleared while the band info modal is open.
	/// </summary>
	private bool active_flg;

	private enum STATE
	{
		START,
		FIRST_SET,
		FIRST_BAND_SEL,
		END
	}

	private STATE state;
	
	public Transform Anchor_Bottom;
	public Transform pos_Logoroller_root;
	public Transform[] t_rotate_items;
	private Transform[] t_rotate_logos;
	public Transform LogoObj_root;
	public Transform CharaObj_root;
	
	private GameObject bandInfo;
	
	/// <summary>
	/// rotate_flg means the ring is still coasting on add_angle; last_rotate_flg means the coast
	/// has ended and setStopPosition is snapping it onto a slot.
	/// </summary>
	private bool rotate_flg;
	public bool last_rotate_flg;
	public int active_logo_num;
	
	private float add_angle;
	public int radius = 300;

	public float now_angle = 180f;
	public  float stop_angle;
	
	private float check_time;

	private float now_angle_chara;
	private float add_angle_chara;
	
	public AudioClip cyan_select;

	private int sel_band_id = 1;
	
	public float threshold;
	
	private Vector3 mouse_pos_bk;
	
	private scene_Controller sc_con;

	private float add_rate = 0.03f;

	public int add_coefficient = 10;
	public int damping_coefficient = 10;
	
	public float max_angle_chara = 15.0f;
	public float add_coefficient_chara = 50;
	public int damping_coefficient_chara = 10;

	public float first_add_angle = 500;

	private float max_Add_angle = 1000;
	
	private float max_pos_z = -250;


	public void setActive()
	{
		state = STATE.START;
		ObjectManager.Instance.sceneCon.changeRotateBG();
		callBackButton(false);
		band_id = 1;
		
		// With tutorial mode ended, execStart waits for the download check; otherwise it runs
		// immediately.
		if(gameConfig.endTutorialMode)
		{
			InstantiateObjects("Prefabs/D_ConnectObjects/", "00_DL_Checker", gameObject);
			transform.FindChild("00_DL_Checker").GetComponent<scene_Controller_DL_check>().checkDownload_BandAsset(end_Download_BandAsset);
		}
		else execStart();
	}
	
	public void end_Download_BandAsset()
	{
		execStart();
		// The checker object is removed only after execStart has run.
		Destroy(transform.FindChild("00_DL_Checker").gameObject);
	}
	
	void execStart()
	{
		setR_PositionObjets();
		getSelectBandLogo();
		// Passing 0 leaves now_angle unchanged but applies it and repositions every logo.
		rotateObject(0);//位置合わせ
		
		BandSelectRing();
		
		CharaObj_root.GetComponent<quest_MakeCharaItems>().setActive(band_id, true);
		if(bandInfo != null)	Destroy(bandInfo);

		if(gameConfig.endTutorialMode)
		{
			// Ring input is enabled only once the tutorial has ended.
			active_flg = true;
		}
		
		sc_con = ObjectManager.Instance.sceneCon;
	}
	
	private void BandSelectRing()
	{
		if(cyan_select != null)playSE(cyan_select);
		// Each call starts a coroutine that calls this method again after 15 seconds, so the sound
		// repeats for as long as the object runs coroutines.
		StartCoroutine(loopSePlay());
	}
	
	private IEnumerator loopSePlay()
	{
		yield return new WaitForSeconds(15);
		BandSelectRing();
	}
	
	private void setR_PositionObjets()
	{
		t_rotate_logos = new Transform[t_rotate_items.Length];
		for(int i = 0; i < t_rotate_items.Length; i++)
		{
			// Each slot tilts a further -30 degrees about X and is pushed radius units out along
			// its facing; with twelve slots this closes a full circle.
			t_rotate_items[i].eulerAngles = new Vector3(i*-30,0,0);
			t_rotate_items[i].localPosition = Vector3.zero;
			t_rotate_items[i].localPosition += t_rotate_items[i].forward * radius;
			
			InstantiateObjects("Prefabs/1_QuestItems/", "BandLogo", LogoObj_root.gameObject);
			
			t_rotate_logos[i] = LogoObj_root.FindChild("BandLogo");
			// Slots 0 to 7 show bands 0 to 7. Later slots count back from the end of the band
			// list: with 12 slots and 20 bands, slot 8 shows 20 - 4 = 16 and slot 11 shows 19, so
			// the ring wraps from the last bands to the first.
			if(i < 8)
			{
				t_rotate_logos[i].GetComponent<quest_MakeBandLogo>().setActive(i, i, getNextBandNum, getBeforeBandNum, band_setEnd);
			}
			else
			{
				int rest_band_num = BandData.bandList.Count - (t_rotate_items.Length - i);
				t_rotate_logos[i].GetComponent<quest_MakeBandLogo>().setActive(i, rest_band_num, getNextBandNum, getBeforeBandNum, band_setEnd);
			}
		}
	}
	
	public void band_setEnd()
	{
		// Only the first call after setActive acts, because it leaves the START state.
		if(state == STATE.START)
		{
			sel_band_id = SelectStageData.band_id;
			AppearActiveBand(sel_band_id);
			
			// The initial auto spin is slowed for low band ids: 500 becomes 125 degrees per
			// second.
			if(sel_band_id <= 5)first_add_angle = first_add_angle/4.0f;

			state = STATE.FIRST_BAND_SEL;
		}
	}
	
	
	// アップデート関数は毎フレーム実行されます。
	void Update()
	{
		checkEnd();
		tsusinCheck();
		if(active_flg)
		{
			// Records whether the ring was already spinning before this frame's input, so a spin
			// that starts now can be detected below.
			bool add_f = rotate_flg;
			
			if(state == STATE.FIRST_BAND_SEL)
			{
				checkStartBandNum();
			}
			else
			{
				checkMousePosition();
			}

			if(rotate_flg) 
			{
				rotate_BandIcons();
			}
			else if(last_rotate_flg)
			{
				setStopPosition();
			}
			rotate_Charas();
			
			// A spin that starts this frame delays the first band change to 0.17 + 0.33 = 0.5
			// seconds; later changes follow every 0.33 seconds.
			if(!add_f && rotate_flg)
			{
				check_time = -0.17f;
			}
			check_time += Time.deltaTime;
			if(check_time > CHECK_INTERVAL)
			{
				check_time = 0;
				int num = t_rotate_logos[active_logo_num].GetComponent<quest_MakeBandLogo>().bandnum;
				// The logo's bandnum is a position in BandData.bandIDs, converted here to a band
				// id.
				int id = BandData.bandIDs[num];
				
				// Characters are rebuilt only when the front band actually changes.
				if(id != band_id)
				{
					AppearActiveBand(id);
				}
				band_id = id;
			}
		}
		
	}
	
	private void AppearActiveBand(int set_band_id)
	{
		CharaObj_root.GetComponent<quest_MakeCharaItems>().setActive(set_band_id, true);
		
		// Stores the selection so it survives leaving this screen and restores the next auto spin.
		SelectStageData.band_id = set_band_id;
		if(bandInfo != null)Destroy(bandInfo);
		
		if(BandData.checkUserBand(set_band_id) && BandData.bandList[set_band_id].open_idx != 0)
		{
		}

	}
	
	private void checkStartBandNum()
	{
		// Forces full speed every frame until the wanted band reaches the front.
		add_angle = first_add_angle;
		rotate_flg = true;
		last_rotate_flg = false;
		
		int num = t_rotate_logos[active_logo_num].GetComponent<quest_MakeBandLogo>().bandnum;
		int id = BandData.bandIDs[num];
		
		Messages.DebugLog("Sel:" + sel_band_id + "/active_" + id);

		if(id == sel_band_id)
		{
			// Zeroing the speed lets rotate_BandIcons stop the coast, with a non-negative
			// threshold, and hand over to snapping; the END state then switches Update to drag
			// input.
			add_angle = 0;
			state = STATE.END;
			Messages.DebugLog("===SET_END===");
		}
	}
	
	private void checkMousePosition()
	{
		// Input is ignored while any modal is open.
		if(sc_con.modalCount <= 0)
		{
			if(Input.GetMouseButtonDown(0))
			{
				mouse_pos_bk = Input.mousePosition;
			}
			// Mouse y counts up from the bottom of the screen, so drags in the bottom third do not
			// turn the ring.
			if(Input.mousePosition.y >= Screen.height/3 && Input.GetMouseButton(0))
			{
				// Dividing by the frame time turns a per-frame drag into a per-second speed. At 60
				// fps, 0.03 / 0.0167 ≈ 1.8, so a 10 px leftward drag gives 18, and add_coefficient
				// 10 makes that 180 degrees per second.
				float rate = (add_rate/Time.deltaTime);
				
				float i_add_angle = -rate * (Input.mousePosition.x - mouse_pos_bk.x);
				float i_add_angle_z = rate * (Input.mousePosition.y - mouse_pos_bk.y);
				
				// Above 65% of the screen height, horizontal drags turn the ring the other way.
				if(Input.mousePosition.y/Screen.height > 0.65f)
				{
					i_add_angle *= -1;
				}

				add_angle = i_add_angle*add_coefficient;
				
				// Vertical movement wins when twice its magnitude exceeds the horizontal one.
				if(Mathf.Abs(i_add_angle_z)*2 > Mathf.Abs(i_add_angle))
				{
					add_angle = i_add_angle_z*add_coefficient;
				}
				
				// Speed is clamped to ±max_Add_angle, which is 1000 degrees per second.
				if(add_angle > max_Add_angle)
				{
					Messages.DebugLog("OVER_MAX_+");
					add_angle = max_Add_angle;
				}
				if(add_angle < -max_Add_angle)
				{
					Messages.DebugLog("OVER_MAX_-");
					add_angle = -max_Add_angle;
				}
				if(add_angle != 0)
				{
					rotate_flg = true;
					last_rotate_flg = false;
				}
			}
			
			
			// The reference position is refreshed every frame, so each speed comes from the last
			// frame's movement only.
			mouse_pos_bk = Input.mousePosition;
			
		}
	}
	
	private void rotate_BandIcons()
	{
		rotateObject(add_angle);
		
		// The speed decays toward zero by damping_coefficient degrees per second each second; once
		// it is within ±threshold the coast ends and snapping begins.
		if(add_angle > threshold)
		{
			add_angle -= (damping_coefficient*Time.deltaTime);
			if(add_angle <= threshold)
			{
				rotate_flg = false;
			}
		}
		else if(add_angle < -threshold)
		{
			add_angle += (damping_coefficient*Time.deltaTime);
			if(add_angle >= -threshold)
			{
				rotate_flg = false;
			}
		}
		else
		{
			rotate_flg = false;
		}
		
		if(!rotate_flg)
		{
			last_rotate_flg = true;
		}
		getSelectBandLogo();
	}
	
	private void rotateObject(float i_add_angle)
	{
		// now_angle is kept within 0 to 360: 350 plus a 20 degree step gives 370, which wraps to
		// 10.
		now_angle += (i_add_angle * Time.deltaTime);
		
		if(now_angle > 360) now_angle %= 360 ;
		if(now_angle < 0) now_angle += 360 ;
			
		pos_Logoroller_root.localEulerAngles	= new Vector3(now_angle, 0, 0);
		foreach(Transform trans in t_rotate_logos)
		{
			trans.GetComponent<quest_MakeBandLogo>().setRotate_Pos(active_logo_num, t_rotate_items[active_logo_num].position);
		}
	}

	void setStopPosition()
	{
		//まず、現在の位置＋１８０%360で行先の基準値を決める
		stop_angle = ((30 * active_logo_num) + 180) % 360;
		if(stop_angle < 0)stop_angle += 360;
		
		// For slot 6 the target is 0; when now_angle is above 180 it aims for 360 instead, so the
		// ring does not turn the long way round.
		if(stop_angle == 0 && now_angle > 180) stop_angle = 360;
		if(now_angle > stop_angle)
		{
			// Moves 20 degrees per second toward the target and stops snapping once now_angle
			// reaches or passes it.
			rotateObject(-20);
			if(now_angle <= stop_angle)
			{
				last_rotate_flg = false;
			}
		}
		else if(now_angle < stop_angle)
		{
			rotateObject(20);
			if(now_angle >= stop_angle)
			{
				last_rotate_flg = false;
			}
		}
		
		// A gap over 350 degrees lies across the 0/360 seam, so snapping ends at once.
		if(Mathf.Abs(now_angle - stop_angle) > 350)
		{
			last_rotate_flg = false;
		}
	}

	private void getSelectBandLogo()
	{
		// The front logo is the one with the smallest local z among those with z below max_pos_z
		// (-250); if none qualifies, slot 0 is used.
		float z = 999;
		active_logo_num = 0;
		
		for(int i = 0; i < t_rotate_logos.Length; i++)
		{
			if(t_rotate_logos[i].localPosition.z < max_pos_z)
			{
				if(t_rotate_logos[i].localPosition.z < z)
				{
					z = t_rotate_logos[i].localPosition.z;
					active_logo_num = i;
				}
			}
		}
		
		//アクティブ時の表示変更
		for(int i = 0; i < t_rotate_logos.Length; i++)
		{
			if(i == active_logo_num)
			{
				t_rotate_logos[i].GetComponent<quest_MakeBandLogo>().setActiveObject(true);
			}
			else
			{
				t_rotate_logos[i].GetComponent<quest_MakeBandLogo>().setActiveObject(false);
			}
		}
	}
	
	private void rotate_Charas()
	{
		if(add_angle_chara != 0)
		{
			now_angle_chara += (add_angle_chara+Time.deltaTime);
			if(now_angle_chara > max_angle_chara) now_angle_chara = max_angle_chara;
			else if(now_angle_chara < -max_angle_chara) now_angle_chara = -max_angle_chara;
			
			CharaObj_root.localEulerAngles	= new Vector3(0, now_angle_chara, 0);
		}
		else if(now_angle_chara > 1)
		{
			now_angle_chara -= (damping_coefficient_chara*Time.deltaTime);
			if(now_angle_chara < 1) now_angle_chara = 0;
			
			CharaObj_root.localEulerAngles	= new Vector3(0, now_angle_chara, 0);
		}
		else if(now_angle_chara < -1)
		{
			now_angle_chara += (damping_coefficient_chara*Time.deltaTime);
			if(now_angle_chara > -1) now_angle_chara = 0;
			
			CharaObj_root.localEulerAngles	= new Vector3(0, now_angle_chara, 0);
		}
	}

	public int getNextBandNum(int i_pos)
	{
		// Wraps around the ring: with 12 logos, position 11 is followed by 0.
		int i_next_pos = i_pos + 1;
		if((i_next_pos) > t_rotate_logos.Length-1)
		{
			i_next_pos = 0;
		}
		
		return t_rotate_logos[i_next_pos].GetComponent<quest_MakeBandLogo>().bandnum;
	}

	public int getBeforeBandNum(int i_pos)
	{
		// Wraps the other way: with 12 logos, position 0 is preceded by 11.
		int i_next_pos = i_pos - 1;
		if(i_next_pos < 0)
		{
			i_next_pos = t_rotate_logos.Length-1;
		}
		
		return t_rotate_logos[i_next_pos].GetComponent<quest_MakeBandLogo>().bandnum;
	}
	
	public void onPushBandInfo()
	{
		int num = t_rotate_logos[active_logo_num].GetComponent<quest_MakeBandLogo>().bandnum;
		int id = BandData.bandIDs[num];
		SelectStageData.band_id = id;
		
		// Only an owned band with a nonzero open_idx shows its characters and pauses the ring;
		// modal_end resumes it.
		if(BandData.checkUserBand(id) && BandData.bandList[id].open_idx != 0)
		{
			CharaObj_root.GetComponent<quest_MakeCharaItems>().setActive(id, true);
			active_flg = false;
		}
	}
	
	public void modal_end()
	{
		Messages.DebugLog("modal_end");
		active_flg = true;
		AppearActiveBand(SelectStageData.band_id);
	}
	
	public void onPushDecide()
	{
		int num = t_rotate_logos[active_logo_num].GetComponent<quest_MakeBandLogo>().bandnum;
		int id = BandData.bandIDs[num];
		SelectStageData.band_id = id;
		// Bands with open_idx 0 are ignored; open bands are confirmed directly, and locked ones go
		// through enrollment first.
		if(BandData.bandList[id].open_idx != 0)
		{
			if(BandData.bandList[id].open_flg)
			{
				execPushBand(id);
			}
			else
			{
				enrollBand(id);
			}
		}
	}
	
	public void execPushBand(int i_band_id)
	{
		band_id = i_band_id;
	}
	
	private void enrollBand(int i_band_id)
	{
		// Enrollment runs only after the tutorial; otherwise choosing a locked band does nothing.
		if(gameConfig.endTutorialMode)
		{
			InstantiateObjects("Prefabs/D_ConnectObjects/", "00_EnrollBand", gameObject);
			transform.FindChild("00_EnrollBand").GetComponent<quest_EnrollBandInfo>().setActive(i_band_id, endEnrollBand);
		}
	}
	private void endEnrollBand(int i_band_id)
	{
		band_id = i_band_id;
		execPushBand(i_band_id);
	}
}
