/*
 * Lists the music for one band as buttons under t_grid. Only music whose user_flg is set and whose
 * band_id matches gets a button. Each button is made from musicPrefab and given this object so it
 * can report the choice back through onPushDecideQuest.
 */
using UnityEngine;
using System.Collections.Generic;

public class training_Controller_2_ChapterSel : common_Controller {

	public int band_id;
	public Transform t_grid;

	public GameObject musicPrefab;


	
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		checkEnd();
	}
	
	public void setActive(int i_band_id)
	{
		callBackButton();
		
		// i_band_id must be a key of BandData.bandList.
		setChapterInfo(BandData.bandList[i_band_id]);
	}
	
	private void setChapterInfo(BandInfo myband)
	{
		foreach(KeyValuePair<int, MusicInfo> kvp_music in MusicData.musicList)
		{
			if(kvp_music.Value.user_flg && kvp_music.Value.band_id == myband.id)
			{
				GameObject modalObj = (GameObject)GameObject.Instantiate(musicPrefab);
				setParent_Object(t_grid, modalObj.transform);

				modalObj.GetComponent<training_Make_2_MusicButton>().setActive(kvp_music.Value, gameObject);
			}
		}
		// Lays out the grid after the buttons have been added.
		StartCoroutine(wait_reposition(t_grid.gameObject));
	}
	
	public void onPushDecideQuest(MusicInfo i_music)
	{
		execDecide(i_music.id);
	}
	
	public void onPushBackButton()
	{
	}
	
	private void execDecide(int music_id)
	{
	}
}
