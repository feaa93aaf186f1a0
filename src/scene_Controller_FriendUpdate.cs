/*
 * Sends friend-related updates to the server: invite codes, bulk heart sends, present deletion,
 * friend approval, denial and deletion, friend mail, and friend requests. It reports each outcome
 * to the object that started it. Each Update_* method stores the caller in called_obj, posts a
 * ConnectContainer through updData and records the action in syori_status. On success,
 * updateEndAction sends the result back by SendMessage. On failure, missedUpdate retries or marks
 * an error state, and recvConnectUpdateError turns syori_status into an error text plus a
 * follow-up state that decides what the next NG press does.
 */
using UnityEngine;
using System.Collections.Generic;


public class scene_Controller_FriendUpdate : common_Controller
{
	/// <summary>
	/// Values 1 to 12 name the request in flight; 111, 99, 998 and 999 are follow-up states set
	/// after a failure, and they steer recvConnectUpdateError.
	/// </summary>
	const int STATE_INVITEID						= 1;
	const int STATE_MAIL_PROTECT					= 2;
	const int STATE_MAIL_DELETE						= 3;
	const int STATE_APPROVAL_APPLY					= 6;
	const int STATE_APPROVAL_DENY					= 7;
	const int STATE_LIST_FAVORITE_ONOFF				= 8;
	const int STATE_LIST_FRIEND_DELETE				= 9;
	const int STATE_LIST_MAIL_SEND					= 10;
	const int STATE_SEARCH_FRIEND_REQUEST			= 11;
	const int STATE_SEARCH_FRIEND_REQUEST_ERR		= 111;
	const int STATE_HEART_SEND						= 12;

	const int STATE_END_RETRY						= 99;
	const int STATE_NO_SAFETY_FRIEND				= 998;
	const int STATE_NO_SAFETY						= 999;

	/// <summary>
	/// Every response handler reads this; starting a second request before the first one answers
	/// overwrites both syori_status and called_obj.
	/// </summary>
	public int syori_status = 0;
	GameObject called_obj;

	public int RE_SYORI_TIME = 60;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		tsusinCheck ();
	}
	
	//-------------------------------------------------
	// フレンド招待ID登録
	//-------------------------------------------------
	public void Update_InviteID (GameObject i_obj, string inviteID)
	{
		
		called_obj = i_obj;
		
		
		ConnectContainer cc = new ConnectContainer ();
		cc.url = serverConfig.home + serverConfig.dir + "friend/createFriendByInviteCode";
		cc.key_value.Add ("user_id",UserData.id.ToString());
		cc.key_value.Add ("invite_code", inviteID);
		
		updData (cc);
		
		syori_status = STATE_INVITEID;
		
	}

    //-------------------------------------------------
	// フレンドまとめてハート贈る
	//-------------------------------------------------
	public void Update_HeartAllSend (GameObject i_obj, string friends,string seqids)
	{   

		called_obj = i_obj;
		
		
		ConnectContainer cc = new ConnectContainer ();
		cc.url = serverConfig.home + serverConfig.dir + "user/countUpStaminaBulk";
		cc.key_value.Add ("user_id",UserData.id.ToString());
		cc.key_value.Add ("friend_ids", friends);
		cc.key_value.Add ("seq_ids", seqids);
		// point is always sent as "1"; friend_ids and seq_ids go out exactly as the caller
		// formatted them.
		cc.key_value.Add ("point", "1");
		
		updData (cc);
		
		syori_status = STATE_HEART_SEND;
		
	}

    //-------------------------------------------------
    // プレゼントの削除
    //-------------------------------------------------
    public void Update_MailDelete(GameObject i_obj, string set_seqid)
    {

        called_obj = i_obj;


        ConnectContainer cc = new ConnectContainer();
        cc.url = serverConfig.home + serverConfig.dir + "present/deletePresent";
        cc.key_value.Add("user_id", UserData.id.ToString());
        cc.key_value.Add("seq_id", set_seqid);

        updData(cc);

        syori_status = STATE_MAIL_DELETE;

    }

	//-------------------------------------------------
	// 承認
	//-------------------------------------------------
	public void Update_Approval_Reply (GameObject i_obj, string friend_id)
	{
		
		called_obj = i_obj;
		
		
		ConnectContainer cc = new ConnectContainer ();
		cc.url = serverConfig.home + serverConfig.dir + "FriendFunction/approveFriend";
		cc.key_value.Add ("user_id", UserData.id.ToString());
		cc.key_value.Add ("friend_id", friend_id);
        // apply_flg 1 marks an approval; denial uses its own endpoint and sends no flag.
        cc.key_value.Add("apply_flg", "1");

		updData (cc);
		
		syori_status = STATE_APPROVAL_APPLY;
		
	}
	//-------------------------------------------------
	// 拒否
	//-------------------------------------------------
	public void Update_Approval_Deny (GameObject i_obj, string friend_id)
	{

		called_obj = i_obj;
		
		ConnectContainer cc = new ConnectContainer ();
		cc.url = serverConfig.home + serverConfig.dir + "FriendFunction/denyFriend";
		cc.key_value.Add ("user_id", UserData.id.ToString());
		cc.key_value.Add ("friend_id", friend_id);
		
		updData (cc);
		
		syori_status = STATE_APPROVAL_DENY;
		 
	}
	//-------------------------------------------------
	// 一覧フレンド解除
	//-------------------------------------------------
	public void Update_List_FriendDelete (GameObject i_obj, string friend_id)
	{
		
		called_obj = i_obj;
		
		
		ConnectContainer cc = new ConnectContainer ();
		cc.url = serverConfig.home + serverConfig.dir + "FriendFunction/deleteFriend";
		cc.key_value.Add ("user_id", UserData.id.ToString());
		cc.key_value.Add ("friend_id", friend_id);
		
		updData (cc);
		
		syori_status = STATE_LIST_FRIEND_DELETE;
		
	}
	//-------------------------------------------------
	// フレンドメール送信
	//-------------------------------------------------
	public void Update_List_MailSend (GameObject i_obj, string friend_id, string mailTitle, string mailSubTitle, string mailComment)
	{   

		called_obj = i_obj;

		ConnectContainer cc = new ConnectContainer ();
		cc.url = serverConfig.home + serverConfig.dir + "FriendMail/sendMessage";
		cc.key_value.Add ("user_id", UserData.id.ToString());
		cc.key_value.Add ("friend_id", friend_id);
        cc.key_value.Add("title", mailTitle);
        cc.key_value.Add("sub_title", mailSubTitle);
		cc.key_value.Add ("comment", mailComment);
		
		updData (cc);
		
		syori_status = STATE_LIST_MAIL_SEND;
		
	}
	//-------------------------------------------------
	// 検索リクエスト承認
	//-------------------------------------------------
	public void Update_Search_Friend_Request (GameObject i_obj, string friend_id)
	{
		
		called_obj = i_obj;
		
		
		ConnectContainer cc = new ConnectContainer ();
		cc.url = serverConfig.home + serverConfig.dir + "FriendFunction/applyFriend";
		cc.key_value.Add ("user_id",UserData.id.ToString());
		cc.key_value.Add ("friend_id",friend_id);
		
		updData (cc);
		
		syori_status = STATE_SEARCH_FRIEND_REQUEST;
	}
	//-------------------------------------------------
	// 通信成功
	//-------------------------------------------------
	public override void successUpdate (object i_json)
	{
		Messages.DebugLog ("successUpdate");
		Messages.DebugLog ("syori_status =" + syori_status.ToString ());
		Messages.DebugLog ("syori_status =" + syori_status.ToString ());
		
		//各処理の通信終了時処理
		updateEndAction (i_json as Dictionary<string, object>);

    }


    //-------------------------------------------------
    // 通信失敗
    //-------------------------------------------------
    public override void missedUpdate (object i_json)
	{
		Messages.DebugLog ("missedUpdate");
		Messages.DebugLog ("syori_status =" + syori_status.ToString ());

		int result = 0;

		result = Utility.changeIntItem ((i_json as Dictionary<string, object>)["result"]);
		
		// Every action except a friend request goes to checkReTry(3, 1f), and so does a friend
		// request that fails with any code other than -99.
		switch (syori_status) {
		default:
			checkReTry (3, 1f);
			break;
		case STATE_SEARCH_FRIEND_REQUEST:
			
			// -99 switches to STATE_SEARCH_FRIEND_REQUEST_ERR, so the window's NG sends
			// receivedMissData instead of the generic update error.
			if (result == -99) {
				
				//ユーザが存在しない
				syori_status = STATE_SEARCH_FRIEND_REQUEST_ERR;
				popErrorWindow ("申請に失敗しました");
			} else {
				checkReTry (3, 1f);
			}
			break;
		}
	}
	//-------------------------------------------------
	// 更新処理の終了通信呼び出し
	//-------------------------------------------------
	public void updateEndAction (Dictionary<string,object> i_json)
	{
		Messages.DebugLog ("updateEndAction");
		Messages.DebugLog ("syori_status=" + btnStatus);
		// setReturnStr goes out first for every action, carrying result converted to a string;
		// DontRequireReceiver lets callers leave it out.
		called_obj.SendMessage ("setReturnStr", Utility.changeStringItem (i_json["result"]), SendMessageOptions.DontRequireReceiver);

        switch (syori_status)
        {
            // Friend deletion needs friend_count in the reply. setReturnFriendCnt uses plain
            // SendMessage, so unlike setReturnStr it requires a receiver.
            case STATE_LIST_FRIEND_DELETE:
                int ct = Utility.changeIntItem(i_json["friend_count"]);
                Messages.DebugLog("friend_cnt=" + ct);
                called_obj.SendMessage("setReturnFriendCnt", ct);
                break;
            case STATE_INVITEID:
                // Only the invite-code reply passes the whole dictionary to UpdateActionReturn;
                // every other action sends it with no argument.
                called_obj.SendMessage("UpdateActionReturn",i_json);
                break;
            default:
                called_obj.SendMessage("UpdateActionReturn");
                break;
        }
		

		
	}
	
	public override void recvOK_Message ()
	{
		Messages.DebugLog ("recvOK_Message");
	}
	
	// the error windows' OK goes on where their error left off
	public override void recvNG_Message ()
	{
		recvConnectUpdateError ();
	}

	public override void recvConnectUpdateError ()
	{
		
		Messages.DebugLog ("FriendUpdate  recvNG_Message");
		// Retry info is reset before any branch, whatever the state.
		resetRetryInfo ();
		
		
		// 99 is set by end_Retry, which has already told the caller through missed_FriendUpdate,
		// so nothing more happens here.
		if (syori_status == STATE_END_RETRY) {
			Messages.DebugLog ("recvNG_Message  STATE_END_RETRY");
		} else if (syori_status == STATE_NO_SAFETY) {
			// 999 is reached only after the invite-code error window, so the NG after it hands
			// over to ReStart.
			Messages.DebugLog ("recvNG_Message  ReStart");
			ReStart ();

        } else if (syori_status == STATE_SEARCH_FRIEND_REQUEST_ERR)
        {
            called_obj.SendMessage("receivedMissData", SendMessageOptions.DontRequireReceiver);
        }else if (syori_status == STATE_NO_SAFETY_FRIEND || syori_status == STATE_HEART_SEND) {
			Messages.DebugLog ("recvNG_Message  FriendTop");
			ObjectManager.Instance.sceneCon.onPushPanelFriend();
		}else {

            // The first NG shows an error text for the action and moves syori_status to 999 or
            // 998, so the next NG takes one of the branches above. For example, a failed invite
            // code sets 999 and the following NG calls ReStart. A state that matches none of these
            // lists keeps its value and opens the window with an empty text.
            string error = string.Empty;

            if (syori_status == STATE_INVITEID) {

                error = "アイテムの受取が\n正常に完了しませんでした、\n操作をやり直すか運営にお問い合わせ下さい";
                syori_status = STATE_NO_SAFETY;

            } else if (syori_status == STATE_MAIL_PROTECT || syori_status == STATE_LIST_FAVORITE_ONOFF || syori_status == STATE_LIST_FRIEND_DELETE || syori_status == STATE_SEARCH_FRIEND_REQUEST || syori_status == STATE_APPROVAL_DENY || syori_status == STATE_APPROVAL_APPLY || syori_status == STATE_MAIL_DELETE) {
                error = "更新処理が\n正常に完了しませんでした\nお手数ですが操作をやり直して下さい";
                syori_status = STATE_NO_SAFETY_FRIEND;
            } else if (syori_status == STATE_LIST_MAIL_SEND) {

                error = "メール送信が\n正常に完了しませんでした\nお手数ですが操作をやり直して下さい";
                syori_status = STATE_NO_SAFETY_FRIEND;
            }

            popErrorWindow(error);

		}
	}
	
	public override void end_Retry(){
		
		Messages.DebugLog ("end_Retry");
		
		// Marking 99 makes a later NG end quietly. called_obj is checked because it stays null if
		// no Update_* method has run.
		syori_status = STATE_END_RETRY;
		
		if (called_obj != null) {
			called_obj.SendMessage ("missed_FriendUpdate", SendMessageOptions.DontRequireReceiver);
		}
	}
}
