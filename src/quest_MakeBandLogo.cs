/*
 * Shows one band logo slot in a rotating selector. The owner calls setActive with a slot number, a
 * starting band index and callbacks for neighbouring bands and for completion, then moves the slot
 * through setRotate_Pos. checkBandpos swaps the slot's band through the neighbour callbacks when
 * the slot passes behind the centre, and fades it by its distance from the active slot.
 * setBandInfo reloads logo, name and extra icons only when the band index changes, then calls
 * SetEndCallBack, which must be non-null.
 */
using UnityEngine;

using System;

public class quest_MakeBandLogo : common_Controller {
	
	public int posnum;
	public int bandnum;
	private bool selected_flg = false;
	public Vector3 big_scale;
	public Vector3 sml_scale;
	
	public GameObject bLogo;
	public UILabel bandName;
	private GameObject called_obj;
	
	public quest_MakeExtraIcons extra_Info;
	public string ex_icon_str1;
	public string ex_icon_str2_hour;
	public string ex_icon_str2_minute;
	public GameObject label_release;
	public int label_rel_size = 18;
	public int label_rel_size_ninzin = 24;
	const int CONST_NINJIN_RAIOT = 6;
	const int CNST_DELNUM_UP = 5;
	const int CNST_DELNUM_DOWN = 7;
	
	private int bandnum_bk = 99;
	private Vector3 pos_bk;
	private int parent_active_num = 99;
	private int parent_active_num_bk = 99;
	
	public string ninjin_text = string.Empty;
	Func<int,int> GetNextBand;
	Func<int,int> GetBeforeBand;
	Action SetEndCallBack;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	
	public void setActive(int i_posnum, int i_bandnum, Func<int,int> getnext, Func<int,int> getbefore, Action callback){
		// Appends the slot number to the object name and sets both tween ends to the small scale.
		name += i_posnum;
		GetNextBand = getnext;
		GetBeforeBand = getbefore;
		SetEndCallBack = callback;
		posnum = i_posnum;
		transform.localScale = sml_scale;
		GetComponent<TweenScale>().from = transform.localScale;
		GetComponent<TweenScale>().to = transform.localScale;
		setBandInfo(i_bandnum);
	}
	public void setActiveObject(bool i_flg){
		// Tweens to the big or small scale over 0.2 s only when selection changes; repeating the
		// same value does nothing.
		if(selected_flg != i_flg){
			selected_flg = i_flg;
			if(i_flg){
				GetComponent<TweenScale>().from = transform.localScale;
				GetComponent<TweenScale>().to = big_scale;
				UITweener.Begin<TweenScale>(gameObject,0.2f);
			}else{
				GetComponent<TweenScale>().from = transform.localScale;
				GetComponent<TweenScale>().to = sml_scale;
				UITweener.Begin<TweenScale>(gameObject,0.2f);
			}
		}
	}
	
	private void setBandInfo(int i_bandnum){
		bandnum = i_bandnum;
		//旧情報を残してる場合以外はロードする
		if(bandnum_bk != bandnum){
	
			bandnum_bk = bandnum;
			string file_name;
			
			// bandnum indexes BandData.bandIDs, and the id found there indexes bandList.
			int checkID = BandData.bandIDs[bandnum];
			// Owned bands with non-zero open_idx show logo and name; others show the lock sprite
			// and a release hint, which for band id 6 is ninjin_text at the larger label scale.
			if(BandData.checkUserBand(checkID) && (BandData.bandList[checkID].open_idx != 0))
			{
				file_name = BandData.bandList[checkID].getLogoImage();
				bandName.text = BandData.bandList[checkID].name;
				label_release.SetActive(false);
				
			}else
			{
				file_name = "blogo_lock";
				
				bandName.text = string.Empty;
				label_release.SetActive(true);
				Messages.DebugLog("CHECK_TUTORIAL:"+ name);
				if(BandData.bandList[checkID].id == CONST_NINJIN_RAIOT){
					label_release.GetComponent<UILabel>().text = ninjin_text;
					label_release.transform.localScale = new Vector3(label_rel_size_ninzin, label_rel_size_ninzin, label_rel_size_ninzin);
				}else{
					label_release.GetComponent<UILabel>().text = BandData.bandList[checkID].profile;
					label_release.transform.localScale = new Vector3(label_rel_size, label_rel_size, label_rel_size);
				}
			}
			bLogo.GetComponent<UISprite>().spriteName = file_name;
			// open_idx 0 greys out name and logo, including the lock sprite.
			if (BandData.bandList[checkID].open_idx == 0) {
				bandName.color = Color.gray;
				bLogo.GetComponent<UISprite>().color = Color.gray;
			} else {
				bandName.color = Color.white;
				bLogo.GetComponent<UISprite>().color = Color.white;
			}

			extra_Info.setActive(BandData.bandList[checkID]);		
			SetEndCallBack();
		}
	}
	
	public override void setImageData(Texture2D img)
	{
		// Puts a loaded texture on the logo's material and signals completion.
		bLogo.transform.renderer.material.mainTexture = img;
		SetEndCallBack();
	}
	
	
	// Update is called once per frame
	void Update () {
	}
	
	public void setRotate_Pos(int i_p_active_num, Vector3 position)
	{
		parent_active_num_bk = parent_active_num;
		parent_active_num = i_p_active_num;
		pos_bk = transform.position;
		transform.position = position;
		checkBandpos();
	}
	
	private void checkBandpos()
	{
		//手前から奥に移動してる
		if(pos_bk.z > transform.position.z){
			// When moving away and reaching or passing the parent's depth, a slot above the parent
			// calls setBandBefore and one at or below calls setBandNext.
			if(transform.position.z <= transform.parent.position.z){
				if(transform.position.y > transform.parent.position.y){
					setBandBefore(bandnum);
				}else{
					setBandNext(bandnum);
				}
			}
		}
		
		if( parent_active_num_bk != parent_active_num){
			// Alpha drops 0.2 per slot of distance; past 6 the distance wraps around 12 slots,
			// e.g. active 0 and slot 10 give distance 2 and alpha 0.6.
			float alpha_to = 1.0f -Mathf.Abs(parent_active_num - posnum) * 0.2f;
			if(Mathf.Abs(parent_active_num - posnum) > 6){
				alpha_to = 1.0f - Mathf.Abs( (12 - Mathf.Abs(parent_active_num - posnum) ) ) * 0.2f;
			}
				GetComponent<common_AlphaTo> ().AlphaTo (alpha_to, 0.1f);
		}
	}
	
	
	private void setBandBefore(int num){
			// Takes the callback result minus one and wraps values below 0 to the last bandIDs
			// index.
			bandnum = GetNextBand(posnum)-1;
			if(bandnum <= -1){
				bandnum = BandData.bandIDs.Count-1;
			}
		if(bandnum >= BandData.bandIDs.Count){
			bandnum = 0;
		}
		if(posnum == 1)
		{
			Debug.Log(" GetNextBand:" + GetNextBand(posnum) + "->"+ bandnum);
		}
		setBandInfo(bandnum);	
	}
	
	
	
	private void setBandNext(int num){
			// Takes the callback result plus one and wraps values past the end of bandList to 0.
			bandnum =GetBeforeBand(posnum)+1;
			if(bandnum >= BandData.bandList.Count){
				bandnum = 0;
			}
		if(bandnum <= -1){
			bandnum = BandData.bandList.Count-1;
		}
		setBandInfo(bandnum);
	}
	
}
