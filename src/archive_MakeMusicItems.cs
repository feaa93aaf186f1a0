/*
 * One band row in the music archive. setActive tags the name with the index, sets the band logo
 * and title, then rebuilds the song rows under o_parent from musics.
 */
using UnityEngine;

public class archive_MakeMusicItems : common_Controller {
	public int mynum;
	private MusicInfo[] musics;
	public GameObject o_parent;
	
	void Start () {
	
	}
	
	void Update () {
	
	}

	public void setActive(int i_num,BandInfo i_band) {
		mynum = i_num;
		name = name + i_num;
		transform.FindChild ("BandLogo/sprite").GetComponent<UISprite>().spriteName = i_band.logo_image_name;
		transform.FindChild ("label_Title").GetComponent<UILabel>().text = i_band.name;
		setMusicIDs(i_band);
		makeMusicItems (musics);
	}

	private void setMusicIDs(BandInfo i_band) {
	}

	private void makeMusicItems(MusicInfo[] i_musics) {
		// Old rows are removed first so a repeated setActive does not stack duplicates.
		for (int i=0;i<o_parent.transform.childCount;i++) {
			Destroy(o_parent.transform.GetChild (i).gameObject);
		}
		for (int n=0;n<musics.Length;n++) {
			InstantiateObjects("Prefabs/C_CommonItems/archive/","music_Item",o_parent);
			string m_title = musics[n].title;
			Debug.Log (o_parent.transform.FindChild ("music_Item/label_Title").name + ",title:" + m_title+ ",num:" + n);
			o_parent.transform.FindChild ("music_Item/label_Title").GetComponent<UILabel>().text = m_title;
			// Renames the new row "music_Item" plus its index, so the next FindChild("music_Item")
			// finds only the next new row.
			o_parent.transform.FindChild("music_Item").name = "music_Item" + n;
		}
	}


}
