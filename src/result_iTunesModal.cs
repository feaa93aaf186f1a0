using UnityEngine;

/// <summary>
/// The modal after a cleared stage that tells of the song's music store page; closing it tells
/// the result ("end_iTunesModal").
/// </summary>
public class result_iTunesModal : common_Controller
{
	public UILabel labelTitle;

	GameObject result_obj;

	public void setActive(MusicInfo in_music, GameObject in_result)
	{
		result_obj = in_result;
		labelTitle.text = in_music.title;
	}

	void onPushClose()
	{
		result_obj.SendMessage("end_iTunesModal");
		Destroy(gameObject);
	}
}
