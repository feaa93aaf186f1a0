/*
 * Runs the first tutorial phase: a story scene followed by nickname entry and account creation.
 * The story plays with this object moved out of view. EndMovieEvent then shows the name panel when
 * there is no user ID, or skips straight to the second request when one exists. A confirmed name
 * is sent with the device uuid, and the returned ID is saved. A second request is then sent with
 * that ID, and status 102 is reported before the parent controller is told the phase has ended.
 */
using UnityEngine;
using System.Collections.Generic;

public class tutrial_Controller_Phase1 : common_Controller {
	const int CONST_PLAY_MOVIE = 1;
    const int CONST_INPUT_NAME = 2;
    const int CONST_SEND_INFO = 3;
    const int CONST_SEND_INFO2 = 4;
    const int CONST_SEND_INFO3 = 5;

    int syori_status;
    public UIInput inputName;
    public UICheckbox checkBoxSkip;
    
    // Use this for initialization
    void Start () 
	{
        
	}
	
	// Update is called once per frame
	void Update () {
        checkEnd();
    }
	public void SetActive()
    {
        Debug.Log("tutorial");
        // Clears any earlier name, plays story 1 under the object named Anchor with this object
        // passed to it, and keeps the name panel at hidePosition meanwhile.
        inputName.text = string.Empty;
        GameObject MakeMovieItem = InstantiateObjects("Prefabs/C_StoryItems/", "C9_StoryScene",UnityEngine.GameObject.Find("Anchor"));
        var storyController=MakeMovieItem.GetComponent<story_Controller>();
        storyController.SetActiveWithModal(1,this.gameObject);

        this.transform.position = hidePosition;
    }
    public void EndMovieEvent(){
        //ユーザーIDを送らないといけない。
        if(UserData.id == 0)
        {

            transform.position = basePosition;
            onMoveItem_Start(gameObject);
			ObjectManager.Instance.sceneCon.Header_Hide();
			ObjectManager.Instance.sceneCon.Fooder_Hide();
        }
        else
        {
            //再度スタートしたときに、ユーザーIDが
            SendInit2();
        }
    }
    /*********************************************
     * 名前確定ボタンをおす
     */
    void onPushNameDecide(){
        string fillName = inputName.text;
        if (fillName.Length > 0)
        {
            bool isMoji = Binding.ChkStringByteCnt(fillName, 20);
            if (isMoji)
            {
				popOKCancelWindow(fillName+"\n\nこの名前でよろしいですか？",RecvNameCheckOK,RecvNameCheckNG);
            }
            else
            {
                popErrorWindow("文字数が長過ぎます");
            }
        }
        else
        {
			popErrorWindow("文字が入力されていません");
        }
    }
	public override void recvNG_Message(){
		onMoveItem_Start(gameObject);
	}
    /// <summary>
    /// Sets the nickname and refreshes the header before the server replies, then hides the name
    /// panel. Connection errors go to checkReTry and rejections to ErroredUpdateInit1.
    /// </summary>
    private void RecvNameCheckOK()
    {
        UserData.nickname = inputName.text;
        GameObject.Find("Anchor").GetComponent<scene_Controller>().SetHeaderItems();

        ConnectContainer container = new ConnectContainer();
        container.url = "https://api.game.example/1/index/init";
        container.key_value.Add("nickname", inputName.text);
        container.key_value.Add("uuid", UserData.uuid);
        container.SuccessedCallBack = SuccessUpdateInit1;
        container.ConnectErrorCallBack = checkReTry;
        container.MissedCallBack = ErroredUpdateInit1;
        updData(container);
        onMoveItem_End(gameObject);
    }

    private void RecvNameCheckNG()
    {
    }

    //データの更新は成功した
    void SuccessUpdateInit1(System.Object i_json)
    {
        Debug.Log(i_json.GetType());
        setUserID_NAME(i_json as Dictionary<string, System.Object>);
        if (UserData.nickname.Length > 0)
        {
        PlayerPrefs.SetString("USERID", UserData.id.ToString());
		PlayerPrefs.SetString("USERNAME", UserData.nickname);
        PlayerPrefs.Save();

        if (UserData.id != 0)
        {
                NoahUnity.Noah.Instance.SetGUID(UserData.id.ToString());
            }
            SendInit2();
        }
        else
        {
            popErrorWindow("使用してはいけない文言が含まれています。\n入力した文字を変更してください。");
        }
    }
    private void setUserID_NAME(Dictionary<string, System.Object> i_user)
    {
        Debug.Log(i_user);
        // Expects the reply to hold a user dictionary containing user_id; a missing key throws.
        UserData.id = Utility.changeLongItem((i_user["user"] as Dictionary<string, System.Object>)["user_id"]);
    }
    /// <summary>
    /// Result -4 shows a fixed message about disallowed words. Otherwise the server's message is
    /// shown when it is non-empty, else a generic error. The input is cleared in every case.
    /// </summary>
    void ErroredUpdateInit1(System.Object i_json)
    {
        int result = Utility.changeIntItem((i_json as Dictionary<string, System.Object>)["result"]);
        if (result == -4)
        {
            popErrorWindow("使用してはいけない文言が含まれています。\n入力した文字を変更してください。");
        }
        else
        {   
            Dictionary<string, System.Object> dic = (i_json as Dictionary<string, System.Object>);
            if (dic.ContainsKey("message"))
            {
                if (Utility.changeStringItem(dic["message"]).Length > 0)
                {
                    popErrorWindow(Utility.changeStringItem(dic["message"]));
                }
                else
                {
                    popErrorWindow("通信処理でエラーが発生しました。");
                }
            }
            else
            {
                popErrorWindow("通信処理でエラーが発生しました。");
            }

        }
        inputName.text = string.Empty;
    }
    void SendInit2()
    {
        string Userid= PlayerPrefs.GetString("USERID");
        ConnectContainer container = new ConnectContainer();
        container.url = "https://api.game.example/1/index/initRenewal2";
        container.key_value.Add("user_id", Userid);
        container.SuccessedCallBack = SuccessUpdateInit2;
        container.ConnectErrorCallBack = checkReTry;
        container.MissedCallBack = ErroredUpdateInit2;
        updData(container);
    }
    //データの更新は成功した
    void SuccessUpdateInit2(System.Object i_json)
    {
        SendTutorial();
    }
    /// <summary>
    /// Result -4 is treated like success. Any other failure deletes USERID, so the next
    /// tutrial_Controller.setActive finds no user and restarts at code 101.
    /// </summary>
    void ErroredUpdateInit2(System.Object i_json)
    {
        int result = Utility.changeIntItem((i_json as Dictionary<string, System.Object>)["result"]);
        if (result == -4)
        {
			SendTutorial();
        }
        else
        {
            PlayerPrefs.DeleteKey("USERID");
            PlayerPrefs.Save();
            popErrorWindow("通信処理でエラーが発生しました。");
            inputName.text = string.Empty;
        }

    }

    //チュートリアルステータスの送信
    void SendTutorial()
	{
        GameObject obj = new GameObject("SeneeParam");
        var sendTutorialController = obj.AddComponent<SendTutorialStatus>();
        sendTutorialController.SendStatus(102, EndTutorial);
	}

    //データの更新は成功した
    void EndTutorial()
    {
        transform.parent.GetComponent<tutrial_Controller>().endMovie_Tutorial1();
        Destroy(this.gameObject);
    }

}
