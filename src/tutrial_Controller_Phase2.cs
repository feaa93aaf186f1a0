/*
 * Plays story 2 with a yes/no question and passes the answer to the parent tutrial_Controller,
 * which picks the next step from it. The saved nickname is reloaded into UserData first.
 */
using UnityEngine;

public class tutrial_Controller_Phase2 : common_Controller {
    const int CONST_PLAY_MOVIE = 1;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () {
    }
	public void SetActive(){
		Debug.Log("tutorial");
		UserData.nickname = PlayerPrefs.GetString("USERNAME");
		GameObject MakeMovieItem = InstantiateObjects("Prefabs/C_StoryItems/", "C9_StoryScene",UnityEngine.GameObject.Find("Anchor"));
		var storyController = MakeMovieItem.GetComponent<story_Controller>();
		storyController.SetActiveWithModal (2, this.gameObject,"応援（リズムゲーム部分）の\nチュートリアルを聞きますか？",CallTutorial);
	}
	void CallTutorial(bool isCalltutorialModal){
		transform.parent.GetComponent<tutrial_Controller>().endMovie_Tutorial2(isCalltutorialModal);
	}
    public void EndMovieEvent(){
    }
}
