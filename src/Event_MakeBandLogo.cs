/*
 * A logo button for one band on the daily event band screen. setActivE stores the band and the
 * calling screen, tags the object name with the band id, and sets the label and logo sprite. A
 * band whose open_idx is 0 is drawn grey and its press is ignored. Any other press is forwarded to
 * the caller's onPushBandLogo.
 */
using UnityEngine;

public class Event_MakeBandLogo : common_Controller {
	
	public BandInfo myband;
	private GameObject called_obj;
	
	//Auto Crear
	public UISprite sprite;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void setActivE(BandInfo i_band,GameObject i_obj){
		
		called_obj = i_obj;
		
		myband = i_band;
		
		// The id is padded to four digits, e.g. band 12 gives the suffix "0012".
		gameObject.name += i_band.id.ToString().PadLeft(4,'0');
		
		
		transform.Find("Label").GetComponent<UILabel>().text = myband.name;
		
		setButtonSprite( myband.getLogoImage() );
	}
	
	public void setButtonSprite( string name ){
		changeButtonImage(gameObject, name, "Background");
		// The tint follows open_idx, the same test that onPushButton uses to decide whether a
		// press goes through.
		if ( myband.open_idx == 0 ){
			sprite.color = Color.gray;
		}else{
			sprite.color = Color.white;
		}
	}
	
	public void onPushButton(){
		Messages.DebugLog("onPushButton" + myband.open_idx);
		if ( myband.open_idx != 0 ){
			called_obj.GetComponent<Event_Controller_Tp2_2_band>().onPushBandLogo(myband);
		}
	}
}
