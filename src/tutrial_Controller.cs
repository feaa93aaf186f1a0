/*
 * Drives the first-run tutorial as a state machine whose progress survives restarts through the
 * PlayerPrefs key TUTORIAL. setActive maps the saved code to a starting step, and Update creates
 * that step's phase object once and then waits. Each phase reports back through an
 * endMovie_Tutorial method, which saves the next code and sets the next step. Codes run 101, 102,
 * 201 or 202, 301 and 401. The final step hands over to the user-ID check and then destroys this
 * object.
 */
using UnityEngine;

public class tutrial_Controller : RootController
{
    enum STATE
    {
        NONE,
        WAIT,
        STEP1,
        STEP2,
        STEP3_1,
        STEP3_2,
        STEP4,
        STEP5,
        END

    };
    STATE state;
	public const int TUTORIAL_STORY_ID1 = 1;
	public const int TUTORIAL_STORY_ID2 = 2;
	public const int TUTORIAL_STORY_ID3 = 3;
	public const int TUTORIAL_STORY_ID4 = 4;
    private int tutorial_status = TUTORIAL_STORY_ID1;
	/*************************************************
	 * Start,Update
	 */
	void Awake () {
		state = STATE.NONE;
	}
		
	public void setActive(){
        // With no saved user ID (the default "0"), progress is forced back to 101, so the tutorial
        // restarts from the first phase.
        UserData.id = long.Parse(PlayerPrefs.GetString("USERID", "0"));
        if (UserData.id == 0) {
            PlayerPrefs.SetInt("TUTORIAL", 101);
            PlayerPrefs.Save();
        }
		tutorial_status=PlayerPrefs.GetInt("TUTORIAL", 101);
		Debug.Log("setActive"+tutorial_status);
		switch(tutorial_status){
			case 101:
				state=STATE.STEP1;
				break;
			case 102:
				state=STATE.STEP2;
				break;
			case 201:
				state=STATE.STEP3_1;
				break;
			case 202:
				state=STATE.STEP3_2;
				break;
			case 301:
				state=STATE.STEP4;
				break;
			case 401:
				state=STATE.STEP5;
				break;
			// Unknown codes fall back to the first step.
			default:
				state=STATE.STEP1;
				break;

        }
	}
	// Update is called once per frame
	void Update () {
        checkEnd();
		switch(state){
			case STATE.WAIT:
				//イベント終了待ち
				break;
			case STATE.STEP1:
				SetActiveTutorial1();
				// Switching to WAIT right after creating the phase keeps the next frame from
				// creating it again. The phase's callback sets the following step.
				state=STATE.WAIT;
				break;
			case STATE.STEP2:
				SetActiveTutorial2();
				state=STATE.WAIT;
				break;
			case STATE.STEP3_1:
				SetActiveTutorial3(false);
				state=STATE.WAIT;
				break;
			case STATE.STEP3_2:
				SetActiveTutorial3(true);
				state=STATE.WAIT;
				break;
			case STATE.STEP4:
				SetActiveTutorial4();
				state = STATE.WAIT;
				break;
			case STATE.STEP5:
				Debug.Log("end_tutorial");
				// END is handled on the next frame, which destroys this controller after
				// checkUserID has been called.
				state=STATE.END;
				//ここでユーザーIDを確定させるイベントに移動する。
				ObjectManager.Instance.sceneCon.checkUserID();
				break;
			case STATE.END:
				Destroy(this.gameObject);
                break;
		}		
	}
	
	
	/***********************************************
	 * tutrial setActive
	 */
	void SetActiveTutorial1(){
		GameObject MakeItem=InstantiateObjects("Prefabs/TutrialItems/","991_TutrialPhase1",this.gameObject);
		MakeItem.GetComponent<tutrial_Controller_Phase1>().SetActive();
	}
    public void endMovie_Tutorial1()
    {
		tutorial_status=102;
        PlayerPrefs.SetInt("TUTORIAL", 102);
        PlayerPrefs.Save();
		
		state=STATE.STEP2;
    }
	void SetActiveTutorial2(){
		GameObject MakeItem=InstantiateObjects("Prefabs/TutrialItems/","991_TutrialPhase2",this.gameObject);
		MakeItem.GetComponent<tutrial_Controller_Phase2>().SetActive();
	}
	/// <summary>
	/// True saves 201 and runs phase 3 with its help modal. False saves 202 and passes skipModal,
	/// so phase 3 starts past that modal.
	/// </summary>
	public void endMovie_Tutorial2(bool isCallTutorial)
	{
		if(isCallTutorial){
			tutorial_status=201;
            PlayerPrefs.SetInt("TUTORIAL", 201);
			state = STATE.STEP3_1;
		}else{
			tutorial_status=202;
            PlayerPrefs.SetInt("TUTORIAL", 202);
			state = STATE.STEP3_2;
		}
        PlayerPrefs.Save();
	}
	void SetActiveTutorial3(bool skipModal){
		GameObject MakeItem=InstantiateObjects("Prefabs/TutrialItems/","991_TutrialPhase3",this.gameObject);
		tutrial_Controller_Phase3 controller = MakeItem.GetComponent<tutrial_Controller_Phase3>();
		controller.SetActive(skipModal);
	}
	public void endMovie_Tutorial3()
	{
		Debug.Log("endMovie_Tutorial3");
		tutorial_status=301;
        PlayerPrefs.SetInt("TUTORIAL", 301);
        PlayerPrefs.Save();
		state=STATE.STEP4;
	}
	void SetActiveTutorial4(){
		GameObject MakeItem=InstantiateObjects("Prefabs/TutrialItems/","991_TutrialPhase4",this.gameObject);
		MakeItem.GetComponent<tutrial_Controller_Phase4>().SetActive();
	}
	/// <summary>
	/// Completion waits for the first deck to be built. Code 401 is saved only in EndSetFirstDeck,
	/// so an interruption before that point resumes at step 4 from code 301.
	/// </summary>
	public void endMovie_Tutorial4()
	{
		Debug.Log("endMovie_Tutorial4");
		//とくしゅ
		GameObject obj = new GameObject("FirstDeck");
		var makeFirstDeck = obj.AddComponent<tutrial_MakeFirstDeck>();
		makeFirstDeck.SetFirstDeck(EndSetFirstDeck);
	}

	private void EndSetFirstDeck(){
		Debug.Log("EndSetFirstDeck");
		tutorial_status=401;
        PlayerPrefs.SetInt("TUTORIAL", 401);
        PlayerPrefs.Save();
		state=STATE.STEP5;
	}


    public void SkipTutorial_Phase1()
    {
		//FirstDeckの送信
		GameObject obj = new GameObject("FirstDeck");
		var makeFirstDeck = obj.AddComponent<tutrial_MakeFirstDeck>();
		makeFirstDeck.SetFirstDeck(SkipTutorial_Phase2);
    }
	/// <summary>
	/// Runs after the first deck is built. It reports status 501 to the server and saves 601
	/// locally right after issuing the request, without waiting for the reply. The main menu loads
	/// only in the success callback.
	/// </summary>
	private void SkipTutorial_Phase2(){
        ConnectContainer container = new ConnectContainer();
        container.url = "https://api.game.example/1/tutorial/updateStatus";
        container.key_value.Add("user_id", UserData.id);
        container.key_value.Add("status", 501);
        container.SuccessedCallBack += OnUpdateTutorialEnd;
        this.getJson(container);
        PlayerPrefs.SetInt("TUTORIAL", 601);
        PlayerPrefs.Save();
    }
	private void OnUpdateTutorialEnd(object json)
	{
        Application.LoadLevel("scene_MainMenu");
	}
}
