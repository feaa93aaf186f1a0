/*
 * One stage row of the weekend event list. setActive stores the row number, stage and caller, tags
 * the object name, and draws stars, title, jacket and button tint. A start press is forwarded only
 * when the stage allows touch; otherwise the caller is asked to refresh all rows.
 */
using UnityEngine;

public class Event_MakeEvent1_List : MonoBehaviour {
	
	private int mynum;
	
	//自分のステージ情報
	private EventStageInfo mystage;
	
	private GameObject called_obj;
	
	//Auto Crear
	public UILabel band_name;
	public UISprite[] difficults;
	public UILabel music_name;
	public UISprite music_jacket;
	public GameObject play_Button;
	
	private string star_base = "story_star";
	
	public void setActive(int num,string i_band_name,EventStageInfo i_stg,GameObject obj){
		
		mynum = num;
		mystage = i_stg;
		
		band_name.text = i_band_name;
		
		// The row number is padded to two digits, e.g. 3 gives the suffix "03".
		gameObject.name += num.ToString().PadLeft(2,'0');
		
		called_obj = obj;
		
		for(int i = 0; i < difficults.Length; i ++){
			// Stars below stage_difficult are lit. For example, difficulty 3 with five sprites
			// gives three "_on" stars and two "_blank" stars.
			if ( i < mystage.stage_difficult ){
				difficults[i].spriteName = star_base + "_on";
			}else{
				difficults[i].spriteName = star_base + "_blank";
			}
		}
		
		music_name.text = MusicData.musicList[mystage.music_id].title;
		music_jacket.color = Color.white;
		music_jacket.spriteName = MusicData.musicList[mystage.music_id].jacket_name;
		
		checkDisplay();
	}
	
	public void checkDisplay()
	{
		if ( mystage.checkTouchFlg() )
		{
			( play_Button.transform.Find("Background").GetComponent<UISprite>() ).color = Color.white;
		}else{
			( play_Button.transform.Find("Background").GetComponent<UISprite>() ).color = Color.gray;
		}
	}
	
	public void onPushStart()
	{
		if ( mystage.checkTouchFlg() )
		{
			// The row number goes back through SendMessage to the caller's onPushStart.
			called_obj.SendMessage("onPushStart",mynum);
		}else{
			// DontRequireReceiver keeps this message from raising an error if the caller has no
			// checkDisplay.
			called_obj.SendMessage("checkDisplay",SendMessageOptions.DontRequireReceiver);
		}
	}
	public void onPushRanking()
	{
		called_obj.SendMessage("onPushRanking_LW",mystage);
	}

	
}
