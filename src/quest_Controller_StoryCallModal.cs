/*
 * Shows buttons for a quest's opening and ending story and forwards a press to the object that
 * opened the modal. setActive must run first, since it stores the quest and caller; the opening
 * button appears once the first stage is cleared, the ending one once checkStoryEnd holds.
 */
using UnityEngine;

public class quest_Controller_StoryCallModal : common_Controller
{

	public GameObject st_story_button;
	public GameObject ed_story_button;
	
	//ステージを呼び出したオブジェクト
	private GameObject called_obj;
	private QuestInfo myquest = null;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		//モーダル終了判定
		checkEnd ();
	}
	
	public void setActive(QuestInfo i_quest, GameObject i_obj)
	{
		myquest = i_quest;
		called_obj = i_obj;
		if (myquest.stageList[myquest.stageIDs[0]].checkStageClear()) {
			st_story_button.SetActive (true);
		} else {
			st_story_button.SetActive (false);
		}
		if (myquest.checkStoryEnd()) {
			ed_story_button.SetActive (true);
		} else {
			ed_story_button.SetActive (false);
		}
		
		onModal_Appear();
	}
	
	public void onPushStartStory()
	{
		// Story ids are quest id * 10 plus 0 for the opening and 1 for the ending, e.g. quest 7
		// gives 70 and 71.
		int quest_first = myquest.id * 10 + 0;
		called_obj.SendMessage ("execShowStory" , quest_first);
		onModal_Hide();
	}
	public void onPushEndStory()
	{
		int quest_last = myquest.id * 10 + 1;
		called_obj.SendMessage ("execShowStory" , quest_last);
		onModal_Hide();
	}
	public void onPushClose()
	{
		onModal_Hide();
	}
}
