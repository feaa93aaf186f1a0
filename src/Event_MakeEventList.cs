using UnityEngine;

public class Event_MakeEventList : MonoBehaviour {
	
	
	private int event_type;
	private GameObject call_obj;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void setActive(int i_event_type,GameObject i_obj)
	{
		
		event_type = i_event_type;
		
		call_obj = i_obj;
	}
	
	private void setText(string i_name){
	}
	
	private void OnClick()
	{
		call_obj.GetComponent<Event_Controller_Top>().onPushEventItem(event_type);
		
	}
	
}
