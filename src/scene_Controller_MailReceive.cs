/*
 * Either marks a friend mail as read or receives a present, then reports receiveMailEnd with the
 * same MailInfo to the caller. syori_type records which request was sent. For a present,
 * receivePresent reads item_type and then fetches the item list, fetches the user again, or shows
 * a fixed notice, recording the sub-step in syori_step. setJsonData works out what was gained,
 * updates UserData and opens a modal whose OK and NG lead back to recvOK_Message and
 * recvNG_Message.
 */
using UnityEngine;
using System.Collections.Generic;

public class scene_Controller_MailReceive : common_Controller {


	public enum SYORI_TYPE{
		RECEIVE_MAIL,
		GET_PRESENT
	} 

	GameObject called_obj;
	/// <summary>
	/// Kept so receiveMailEnd can hand the same MailInfo back to the caller.
	/// </summary>
	MailInfo mail;
	
	SYORI_TYPE syori_type;
	
	public enum STEP{
		STATE_ITEMGET,
		STATE_NEW_BAND,
		STATE_ITEM_RE_GET,
		STATE_GET_END
	}
	/// <summary>
	/// Set only by receivePresent. recvOK_Message still tests it after a read-mail reply, so a
	/// value left by an earlier present on this instance carries over.
	/// </summary>
	STEP syori_step;
	
	const int TYPE_USER = 0;

	int getItemType;
	int getItemCount;
	string getComment = string.Empty;
	string getCountMsg = string.Empty;
	string getItemID = string.Empty;
	string getITitle = string.Empty;
	string countMessage = string.Empty;
	
	void Update(){}
	
	//-------------------------------------------------
	// プレゼント受け取る
	//-------------------------------------------------
	public void Update_Mail_ReceivePresent(GameObject i_obj,MailInfo i_mail){
		
		called_obj = i_obj;
		mail = i_mail;
		
		ConnectContainer cc = new ConnectContainer();
		cc.url = serverConfig.home + serverConfig.dir + "present/receivePresent";
		cc.key_value.Add("user_id",UserData.id.ToString());
		cc.key_value.Add("seq_id",mail.seqId.ToString());

		updData(cc);
		
		syori_type = SYORI_TYPE.GET_PRESENT;

    }


    //-------------------------------------------------
    // メール受け取る(メールの中身を確認した)
    //-------------------------------------------------
    public void Update_Mail_ReceiveFriend(GameObject i_obj, MailInfo i_mail)
    {

        called_obj = i_obj;
        mail = i_mail;

        ConnectContainer cc = new ConnectContainer();
        cc.url = serverConfig.home + serverConfig.dir + "FriendMail/setAlreadyReadPresentId";
        cc.key_value.Add("user_id", UserData.id.ToString());
        cc.key_value.Add("seq_id", mail.seqId.ToString());

        updData(cc);

        syori_type = SYORI_TYPE.RECEIVE_MAIL;

    }
	
	public override void recvConnectUpdateError(){
		base.recvConnectUpdateError();

    }
	
	public override void missedUpdate(object i_json){
		
		int result;
		result = Utility.changeIntItem ((i_json as Dictionary<string, object>)["result"]);
		
		// For presents, -3 shows the expired message, -4 shows nothing, and other codes show a
		// generic failure; any failed read-mail request goes straight to ReStart.
		switch (syori_type) {
		case SYORI_TYPE.GET_PRESENT:
			
			switch(result){
			case -3:
				popErrorWindow("受取期限を過ぎました。\nプレゼントやハートは受取期限内に\n受け取ってください。");
				break;
			case -4:
				break;
			default:
				popErrorWindow("プレゼントの受取に失敗しました。");
				break;
			}
			break;
		default:
			ReStart();
			break;
		}
	}

    //プレゼント受取処理失敗時にメール削除処理をまだする場合があるので
    //エラー呼び出しは必ずメール削除処理毎に行う事
	
	public override void recvNG_Message(){

        // Only a present receipt tells the caller through receivedMissData; NG after a read-mail
        // request does nothing.
        switch (syori_type)
        {
            case SYORI_TYPE.GET_PRESENT:
                called_obj.SendMessage ("receivedMissData", SendMessageOptions.DontRequireReceiver);
                break;
            default:
                break;
        }
    }
	
	public override void successUpdate(object i_json){
		
		//プレゼントだった場合はアイテム取得
		if (syori_type == SYORI_TYPE.GET_PRESENT) {

            receivePresent(i_json as Dictionary<string, object>);
		}else{
			// A read-mail success skips the modal and reports to the caller at once through
			// recvOK_Message.
			recvOK_Message();
		}
	}
	
	public void receivePresent(Dictionary<string,object> i_json){
		
		Messages.DebugLog ("friendList Server Request");

        getItemType = Utility.changeIntItem((i_json["present"] as Dictionary<string, object>)["item_type"]);

        getComment = Utility.changeStringItem((i_json["present"] as Dictionary<string, object>)["comment"]);
        getItemID = Utility.changeStringItem((i_json["present"] as Dictionary<string, object>)["item_id"]);

        getITitle = Utility.changeStringItem((i_json["present"] as Dictionary<string, object>)["title"]);
		// mailBatchCnt drops by one before item_type is checked, so it also drops for type 6 and
		// for unknown types.
		UserData.mailBatchCnt--;
		ObjectManager.Instance.sceneCon.BatchActive ();

		Messages.DebugLog("Mail Batch Activate");
		

			// 1 fetches the item list, and 4, 5 and 9 fetch the user again to compare counters. 6
			// shows a fixed unlock notice and reloads the scene on OK, and any other type shows
			// ITEM_TYPE_ERROR.
			switch (getItemType) {
			case 1:
			
				// item_count is read only for type 1; types 4, 5 and 9 work out the count from the
				// user totals instead.
				getItemCount = Utility.changeIntItem ((i_json["present"] as Dictionary<string, object>)["item_count"]);
				
				//アイテム入手
				ConnectContainer cc = new ConnectContainer ();
				cc.url = serverConfig.home_dir + "item/getItem";
				cc.key_value.Add ("user_id",UserData.id.ToString());
				syori_step = STEP.STATE_ITEMGET;
				getJson (cc);

            
				
				break;
			
			case 6:
			
				syori_step = STEP.STATE_NEW_BAND;
				
				popOKWindow ("12人招待完了しました。\n｢忍陣雷音（にんじんらいおっと）｣が\n解放されました。");
				break;
			
			case 4:
			case 5:
			case 9:
			
				ConnectContainer cc2 = new ConnectContainer ();
				cc2.url = serverConfig.home_dir + "user/getUser";
				cc2.key_value.Add ("user_id",UserData.id.ToString());
				syori_step = STEP.STATE_ITEM_RE_GET;
				getJson (cc2);
				
				break;
		
			default:
			
				popOKWindow("ITEM_TYPE_ERROR");
				break;
		}
	}

    public override void recvConnectError()
    {
        base.recvConnectError();
    }

    public override void setJsonData(object i_json){
		
		
		switch (syori_step) {
		case STEP.STATE_ITEMGET:
			
			// A fresh scene_Controller_UserDat is used only to run set_Item_Info on the returned
			// list.
			scene_Controller_UserDat user = new scene_Controller_UserDat ();
			
			user.set_Item_Info (i_json as List<object>);
			
			// getCountMsg becomes the matching item's name, or empty when no entry's item_id
			// equals the present's.
			getCountMsg = get_itemName (i_json as List<object>);
		
       
			break;
		
		case STEP.STATE_ITEM_RE_GET:
			
			int cNum = 0;
			
			switch (getItemType) {
			case 4:
			
				cNum = Utility.changeIntItem ((i_json as Dictionary<string, object>)["soundoll"]);
				// The gain is the server total minus the cached total. For example, soundoll 120
				// from the server against 100 in UserData gives × 20, and the cache is then set to
				// 120. The cache must still hold the old value at this point.
				getItemCount = cNum - UserData.soundoll;
				getCountMsg = "\nサウンドル";
				UserData.soundoll = cNum;
				break;
			
			case 5:
			
				cNum = Utility.changeIntItem ((i_json as Dictionary<string, object>)["medal"]);
				getItemCount = cNum - UserData.medal;
				getCountMsg = "\nメロディシアン";
				UserData.medal = cNum;
				break;
			
			case 9:
			
				cNum = Utility.changeIntItem ((i_json as Dictionary<string, object>)["stamina"]);
				getItemCount = cNum - UserData.stamina;
				getCountMsg = "\nハート";
				UserData.stamina = cNum;
				break;
			}
			break;
		}
		// For example, comment "Gift", name "Potion" and count 3 give "Gift\nPotion × 3"; types 4,
		// 5 and 9 add an extra line break because their names begin with "\n".
		countMessage = getComment + "\n" + getCountMsg + " × " + getItemCount.ToString ();               

        GameObject modalObject = InstantiateObjects("Prefabs/C_CommonItems/", "C10_Panel_Modal",
            ObjectManager.Instance.MainAnchor);
        modalObject.GetComponent<message_Controller>().setActive(
            message_Controller.MODAL_TYPE.MODAL_OK,
            string.Empty,
            string.Empty,
            countMessage,
            recvOK_Message,
            recvNG_Message,
            string.Empty,
            false);

        // The title label is found by the child path ModalC/TitleText, so the prefab must keep
        // that hierarchy.
        modalObject.transform.Find("ModalC").transform.Find("TitleText").GetComponent<UILabel>().text = getITitle;

        ObjectManager.Instance.sceneCon.SetHeaderItems ();
	}

    /// <summary>
    /// Searches the list in order, comparing item_id values as strings; the first match wins.
    /// </summary>
    public string get_itemName(List<object> i_json_i)
    {

        string i_id = string.Empty;

        for (int i = 0; i < i_json_i.Count; i++)
        {

            i_id = Utility.changeStringItem((i_json_i[i] as Dictionary<string, object>)["item_id"]);
            Messages.DebugLog("itemID="+i_id);


            if (i_id == getItemID)
            {

                return Utility.changeStringItem(((i_json_i[i] as Dictionary<string, object>)["master"]as Dictionary<string, object>)["item_name"]);
            }
        }

        return string.Empty;

    }


    public override void recvOK_Message ()
	{

        // A new-band unlock reloads the currently loaded scene instead of reporting to the caller.
        if (syori_step == STEP.STATE_NEW_BAND)
        {
			UnityEngine.SceneManagement.SceneManager.LoadScene (UnityEngine.Application.loadedLevel);
		} else {

            Messages.DebugLog(called_obj.name);
			called_obj.SendMessage ("receiveMailEnd", mail, SendMessageOptions.DontRequireReceiver);
		}
	}
	
}
