/*
 * One music button in the daily event music list. setActive stores the music and the calling
 * screen, tags the object name with the music id, and sets title, jacket and difficulty stars. Its
 * two presses send the stored MusicInfo to the caller through SendMessage as onPushPlayMusic or
 * onPushDecide.
 */
using UnityEngine;

public class Event_MakeEventMusic : MonoBehaviour {
	
	private MusicInfo mymusic;
	
	private GameObject called_obj;
	
	//Auto Crear
	public UISprite[] difficults;
	public UILabel labe_title;
	public UISprite jacket;
	
	private string star_base = "story_star";
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void setActive(int i_difficult,MusicInfo i_music,GameObject i_obj)
	{
		mymusic = i_music;
		called_obj = i_obj;
		
		// The music id is appended without padding, unlike the logo and stage rows.
		gameObject.name += mymusic.id;
		labe_title.text = mymusic.title;
		
		jacket.color = Color.white;
		jacket.spriteName = mymusic.jacket_name;
		
		for(int i = 0; i < difficults.Length; i ++){
			// For example, an i_difficult of 2 lights the first two stars and blanks the rest.
			if ( i < i_difficult ){
				difficults[i].spriteName = star_base + "_on";
			}else{
				difficults[i].spriteName = star_base + "_blank";
			}
		}
	}
	
	public void onPushMusic()
	{
		called_obj.SendMessage("onPushPlayMusic",mymusic);
	}
	
	public void onPushDecide()
	{
		called_obj.SendMessage("onPushDecide",mymusic);
	}
	
}
