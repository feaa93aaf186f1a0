/*
 * Builds the event-data object under this one, and on start opens the event list unless the held
 * item count exceeds the limit; request failures and rejections both retry with the title state.
 */
using UnityEngine;

public class Event_Controller : RootController {
    public Event_Controller()
    {
        
    }
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void setActive(){
		InstantiateObjects(Def.PATH_D_CONNECT_OBJECTS, Def.PX_D_DAT_EVENT, gameObject);   
		transform.FindChild(Def.PX_D_DAT_EVENT).GetComponent<scene_Controller_EventDat>().getEventData(gameObject);
	}

	public void StartEvent(){

		// The test is strictly greater than, so a count equal to itemMaxCnt still opens the event
		// list.
		if (UserData.getItem_Count() > UserData.itemMaxCnt) {
			check_Call_ItemOverModal();
		}else{
			InstantiateObjects(Def.PATH_EVENT_ITEMS, Def.PX_EVENT_LIST, gameObject);
			transform.FindChild(Def.PX_EVENT_LIST).SendMessage("setActive");
		}
	}

	public override void missedGetJson(object i_json){
		checkReTry(Def.CONNECT_STATE.TITLE);
	}
	
	public override void recvNG_Message(){
		checkReTry(Def.CONNECT_STATE.TITLE);
	}
}
