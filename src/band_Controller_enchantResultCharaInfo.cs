/*
 * Slides four rows of stat labels into place in a staggered sequence. Once the defence label has
 * stopped moving, it sends EndDispCharaInfo to the parent.
 */
using UnityEngine;

public class band_Controller_enchantResultCharaInfo : MonoBehaviour {
	private bool active_flg;
	
	public float	posx_before_item	=  14;
	public float	posx_after_item		= 220;
	public float	posx_after_level	= 147;
	
	public float	posy_level			= -130;
	public float	posy_hp				= -185;
	public float	posy_atk			= -240;
	public float	posy_def			= -295;
	
	public float	wait_time_vertical	= 0.5f;
	public float	wait_time_horizon	= 0.3f;
	
	void Start () {
	}
	
	void Update () {
		// Label_def is scheduled last, so its move flag marks the end of the whole sequence;
		// active_flg limits the message to one per setActive.
		if( active_flg == true && 
			transform.FindChild("Label_def").GetComponent<common_MoveItem>().move_Flg == false)
		{
			// DISPが終わったのを合図する
			transform.parent.SendMessage("EndDispCharaInfo");
			active_flg = false;
		}
	}
	
	public void setActive()
	{
		active_flg = true;
		
		Messages.DebugLog("setactive");
		
		// Each row's before label starts at tmp_wait_time and its after label wait_time_horizon
		// later, and each row starts wait_time_vertical after the previous one. With the defaults,
		// the defence row starts at 1.5 and 1.8 seconds.
		float tmp_wait_time = 0.0f;
		
	
		transform.FindChild("Label_lvl_before").GetComponent<common_MoveItem>().MoveTo(posx_before_item, posy_level, tmp_wait_time);
		transform.FindChild("Label_lvl").GetComponent<common_MoveItem>().MoveTo(posx_after_item, posy_level, tmp_wait_time + wait_time_horizon);
		tmp_wait_time += wait_time_vertical;
		
		transform.FindChild("Label_hp_before").GetComponent<common_MoveItem>().MoveTo(posx_before_item, posy_hp, tmp_wait_time);
		transform.FindChild("Label_hp").GetComponent<common_MoveItem>().MoveTo(posx_after_item, posy_hp, tmp_wait_time + wait_time_horizon);
		tmp_wait_time += wait_time_vertical;
		
		transform.FindChild("Label_atk_before").GetComponent<common_MoveItem>().MoveTo(posx_before_item, posy_atk, tmp_wait_time);
		transform.FindChild("Label_atk").GetComponent<common_MoveItem>().MoveTo(posx_after_item, posy_atk, tmp_wait_time + wait_time_horizon);
		tmp_wait_time += wait_time_vertical;
		
		transform.FindChild("Label_def_before").GetComponent<common_MoveItem>().MoveTo(posx_before_item, posy_def, tmp_wait_time);
		transform.FindChild("Label_def").GetComponent<common_MoveItem>().MoveTo(posx_after_item, posy_def, tmp_wait_time + wait_time_horizon);
		
	}
}
