/*
 * Shows the difficulty choice for a daily event. setActive builds the header from weekStr and
 * fills two boss panels, one from the normal stage and one from the extra stage. The HARD and
 * EX_HARD buttons both open the band selection screen, passing difficulty 1 or 2 along with the
 * event, and the back button returns to the event list. Callers set weekStr before calling
 * setActive.
 */
using UnityEngine;

public class Event_Controller_Tp2_1_difficult : common_Controller {
	
	private EventInfo_Daily myevent;
	
	//Auto Crear
	public string weekStr;
	public Event_MakeBossInfo boss_hard;
	public Event_MakeBossInfo ex_boss_hard;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		checkEnd();
	}
	
	public void setActive(EventInfo_Daily i_ev){
		// weekStr has to be assigned before this call, because the header is composed from it
		// here.
		header_title = weekStr + "曜日イベント";
		callBackButton();
		
		myevent = i_ev;
		
		// These panels use the two-argument setActive, so no difficulty markers or HP colour are
		// changed.
		boss_hard.setActive( myevent.stage.boss_id,gameObject );
		ex_boss_hard.setActive( myevent.ex_stage.boss_id,gameObject );
	}
	
	public void onPushBackButton()
	{
		InstantiateObjects("Prefabs/8_EventItems/","80_EventList",transform.parent.gameObject);
		transform.parent.Find("80_EventList").GetComponent<Event_Controller_Top>().setActive();
		
		onMoveItems_EndMove(transform.parent.Find("80_EventList").gameObject,gameObject);
		endFlg = true;
	}
	
	public void onPushHARD()
	{
		InstantiateObjects("Prefabs/8_EventItems/","822_Event_Rare_Band",transform.parent.gameObject);
		// weekStr is copied to the new screen before its setActive, which builds that screen's
		// header.
		transform.parent.Find("822_Event_Rare_Band").GetComponent<Event_Controller_Tp2_2_band>().weekStr = weekStr;
		transform.parent.Find("822_Event_Rare_Band").GetComponent<Event_Controller_Tp2_2_band>().setActive(1,myevent);
		
		onMoveItems_StartMove(transform.parent.Find("822_Event_Rare_Band").gameObject,gameObject);
		// onMoveItems_StartMove is the forward transition, and setting endFlg hands this screen
		// over to checkEnd.
		endFlg = true;
	}
	
	public void onPushEX_HARD()
	{
		InstantiateObjects("Prefabs/8_EventItems/","822_Event_Rare_Band",transform.parent.gameObject);
		transform.parent.Find("822_Event_Rare_Band").GetComponent<Event_Controller_Tp2_2_band>().weekStr = weekStr;
		transform.parent.Find("822_Event_Rare_Band").GetComponent<Event_Controller_Tp2_2_band>().setActive(2,myevent);
		
		onMoveItems_StartMove(transform.parent.Find("822_Event_Rare_Band").gameObject,gameObject);
		endFlg = true;
	}
	
}
