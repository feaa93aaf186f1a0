/*
 * Destroys its object once del_time seconds have passed after setActive; for example,
 * setActive(1.5f) removes it on the first frame past 1.5 seconds.
 */
using UnityEngine;

/// <summary>
/// 指定時間後に自身を削除するレベルアップ表示
/// </summary>
public class band_MakeLevelUpLabel : MonoBehaviour {
	
	private bool start_flg;
	
	public float del_time;
	
	void Start ()
	{
	}
	
	void Update () {
		if(start_flg)
		{
			del_time -= Time.deltaTime;
			
			if(del_time < 0)
			{
				Destroy(this.gameObject);
			}
		}
	}
	
	public void setActive(float i_time)
	{
		start_flg = true;
		del_time = i_time;
	}
}
