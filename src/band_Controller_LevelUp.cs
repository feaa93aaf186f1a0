/*
 * Plays the effect sound and starts the same self-destruct timer on every label in objects. It
 * also forwards endLastItem to the object that opened it, via SendMessage.
 */
using UnityEngine;

public class band_Controller_LevelUp : common_Controller{
	public GameObject[] objects;
	public AudioClip se_effect;
	
	private	GameObject	call_obj;
	
	void Start () {
	}
	
	void Update () {
	}
	
	public void setActive(float i_time, GameObject i_call_obj)
	{
		call_obj = i_call_obj;
		playSE(se_effect);
		
		for(int i = 0; i < objects.Length; i++)
		{
			objects[i].GetComponent<band_MakeLevelUpLabel>().setActive(i_time);
		}
	}
	
	public void endLastItem()
	{
		call_obj.SendMessage("endLastItem");
	}
 }
