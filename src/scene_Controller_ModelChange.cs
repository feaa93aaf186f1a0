/*
 * Runs a transfer flow against three server endpoints: createTransfer issues a transfer id,
 * transferNewByTransferId redeems one, and cancelTransfer withdraws one. Each public
 * Update_ModelChg_* method stores the calling object, sets syori_status and sends a request
 * through updData. The base class's successUpdate and missedUpdate overrides then branch on
 * syori_status, and recvNG_Message does the same once retries give out. Results reach the caller
 * only through SendMessage, usually "setReturnStr" with "1" followed by "UpdateActionReturn". Some
 * failure paths send a follow-up cancel or a new issue request, and this chains the states
 * together.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class scene_Controller_ModelChange : common_Controller
{

	/// <summary>
	/// Values held by syori_status. The response handlers compare against them, so a request's
	/// reply is handled according to the state set when it was sent.
	/// </summary>
	private const int STATE_CHANGE_ISSUE = 1;
	private const int STATE_CANCEL_ISSUE = 11;
	private const int STATE_CHANGE_CANCEL = 2;
	private const int STATE_CHANGE_END = 3;
	private const int STATE_BEFORE_CANCEL = 4;
	private const int STATE_END_RETRY = 99;

	/// <summary>
	/// 機種変処理中でエラー発生した際の状態
	/// </summary>
	private const int STATE_CHG_ISSUE_ERROR = 999;

	public int RE_SYORI_TIME = 60;	//通信開始からタイムアウト処理までの時間

	public int syori_status;
	UnityEngine.GameObject called_obj;

	/// <summary>
	/// Start sets these to RE_SYORI_TIME + 1, so Update leaves them alone until a request resets
	/// one to 0. Update then adds frame time until the value reaches RE_SYORI_TIME.
	/// </summary>
	private float syori_cnt_f_Issue;		//通信開始からタイムアウト処理までの時間用
	private float syori_cnt_f_cancel;		//通信開始からタイムアウト処理までの時間用
	private float syori_cnt_f_end;			//通信開始からタイムアウト処理までの時間用



	string newsStr, friendlistStr, approvallistStr, mailreceiveStr, mailreplyStr;

	// Use this for initialization
	void Start ()
	{
		syori_cnt_f_Issue = RE_SYORI_TIME + 1;
		syori_cnt_f_cancel = RE_SYORI_TIME + 1;
		syori_cnt_f_end = RE_SYORI_TIME + 1;
	}
	
	// Update is called once per frame
	void Update ()
	{
		tsusinCheck ();
		if (syori_cnt_f_Issue < RE_SYORI_TIME) {
			syori_cnt_f_Issue += Time.deltaTime;
		}


		if (syori_cnt_f_cancel < RE_SYORI_TIME) {
			syori_cnt_f_cancel += Time.deltaTime;
		}

		if (syori_cnt_f_end < RE_SYORI_TIME) {
			syori_cnt_f_end += Time.deltaTime;
		}
	}





	/// ////////////////////////////////
	/// Update_ModelChg_Issue
	/// /
	public void Update_ModelChg_Issue (GameObject obj, string newsStr, string friendlistStr, string approvallistStr, string mailreceiveStr, string mailreplyStr)
	{
		// Kept so that later response handlers, including those of chained retries, send their
		// results to this object.
		called_obj = obj;
		
		//ここでリストのセット
		if (newsStr.Length == 0) {
			newsStr = "0";
		}
		if (friendlistStr.Length == 0) {
			friendlistStr = "0";
		}
		if (approvallistStr.Length == 0) {
			approvallistStr = "0";
		}
		if (mailreceiveStr.Length == 0) {
			mailreceiveStr = "0";
		}
		if (mailreplyStr.Length == 0) {
			mailreplyStr = "0";
		}
		
		// Stored so that the reissue after a successful cancel (STATE_CANCEL_ISSUE) can resend the
		// same lists.
		this.newsStr = newsStr;
		this.friendlistStr = friendlistStr;
		this.approvallistStr = approvallistStr;
		this.mailreceiveStr = mailreceiveStr;
		this.mailreplyStr = mailreplyStr;
		
		// Set before updData, so that successUpdate and missedUpdate route this reply to issue
		// handling.
		syori_status = STATE_CHANGE_ISSUE;
		syori_cnt_f_Issue = 0;
		
		
		ConnectContainer container = new ConnectContainer ();
		container.url = serverConfig.home_dir + "index/createTransfer";
		container.key_value.Add ("user_id", UserData.id.ToString ());
		container.key_value.Add ("read_news_ids", this.newsStr);
		container.key_value.Add ("read_friend_ids", this.friendlistStr);
		container.key_value.Add ("read_apply_friend_ids", this.approvallistStr);
		container.key_value.Add ("read_mail_ids", this.mailreceiveStr);
		container.key_value.Add ("reply_mail_ids", this.mailreplyStr);

		updData (container);

	}



	/// ////////////////////////////////
	///Update_ModelChg_End
	/// /

	public void Update_ModelChg_End (GameObject obj, string setTransfer)
	{
		called_obj = obj;

		ConnectContainer container = new ConnectContainer ();
		container.url = serverConfig.home_dir + "sbrPortal/transferNewByTransferId";
		container.key_value.Add ("uuid", UserData.uuid);
		container.key_value.Add ("transfer_id", setTransfer);
		container.SuccessedCallBack = new Action<object>(ModelChangeSuccess);
		container.MissedCallBack = new Action<object>(ModelChangeFail);
		container.isIgnoreRegetMaster = true;
		updData (container);

		//トランスファーIDをセットした場合は、直ぐに終了処理に行く(メンテ画面を出した状態からの遷移もあるので)
		syori_status = STATE_CHANGE_END;
		syori_cnt_f_end = 0;

	}

	/// <summary>
	/// Expects the reply to hold a "transfer" dictionary with a "user_id" entry. Reports success
	/// ("1"), then passes that user id to TransferIdMatched.
	/// </summary>
	void ModelChangeSuccess(object in_json)
	{
		Dictionary<string, object> json = in_json as Dictionary<string, object>;

		int result = Utility.changeIntItem( json, "result", 0 );
		Dictionary<string, object> data = json ["transfer"] as Dictionary<string, object>;
		string transfer_userid = Utility.changeStringItem(data ["user_id"]);
		
		called_obj.SendMessage("setReturnStr", "1");
		called_obj.SendMessage("TransferIdMatched", transfer_userid);
	}

	void ModelChangeFail( object in_json )
	{
		Dictionary<string, object> json = in_json as Dictionary<string, object>;

		int result = Utility.changeIntItem( json, "result", 0 );
		string message = Utility.changeStringItem ( json, "message", string.Empty );
		// Result codes -4 and -5 pass the server message to TransferIdMissMatched. Any other code
		// goes to missedUpdate, which branches on syori_status; with STATE_CHANGE_END set it sends
		// IssueFailMesage.
		switch (result)
		{
		case -4:
		case -5:
			called_obj.SendMessage("TransferIdMissMatched", message);
			break;
		default:
			missedUpdate(in_json);
			break;
		}
	}
	




	/// ////////////////////////////////
	///Update_ModelChg_Cancel
	/// /

	public void Update_ModelChg_Cancel (GameObject obj, string setUserId, bool optionFlg = false, bool befchange = false)
	{
		// Internal retries pass this controller's own gameObject. Because the names then match,
		// called_obj and syori_status stay as they were. For an outside caller, befchange takes
		// precedence over optionFlg. For example, optionFlg true with befchange false gives
		// STATE_CHANGE_CANCEL, and both false give STATE_CHG_ISSUE_ERROR.
		if (obj.name != gameObject.name) {
			called_obj = obj;
			syori_status = STATE_CHG_ISSUE_ERROR;
			if (optionFlg) {
				syori_status = STATE_CHANGE_CANCEL;
			}
			
			if (befchange) {
				//変更終了画面で前に戻る処理した場合には、STATE_BEFORE_CANCELとする
				syori_status = STATE_BEFORE_CANCEL;
			}
		}
		
		
		syori_cnt_f_cancel = 0;
		
		
		ConnectContainer container = new ConnectContainer ();
		container.url = serverConfig.home_dir + "index/cancelTransfer";
		container.key_value.Add ("user_id", setUserId);

		updData (container);
	}






	//////////////////////////////
	/// common_Controller method ////
	/// ////////////////////////////////////

	
	public override void successUpdate (object i_json)
	{
		
		switch (syori_status) {
		case STATE_CHANGE_ISSUE:
			updateEndAction_ChangeIssue (i_json as Dictionary<string, object>);
			break;

		// Entered only after missedUpdate handled a -3 issue failure by cancelling. Reissuing
		// resets syori_status to STATE_CHANGE_ISSUE.
		case STATE_CANCEL_ISSUE:
			//キャンセル処理か終わった次の処理
			//保存してあるPWを削除する
			PlayerPrefs.DeleteKey( "CHANGEPW" );

			Update_ModelChg_Issue (called_obj, newsStr, friendlistStr, approvallistStr, mailreceiveStr, mailreplyStr);
			break;
			
		case STATE_CHG_ISSUE_ERROR:
			called_obj.SendMessage ("IssueFailMesage");
			break;

		case STATE_CHANGE_END:
			updateEndAction_ChangeEnd (i_json as Dictionary<string, object>);
			break;
			
		case STATE_CHANGE_CANCEL:
			updateEndAction_Canceled (i_json as Dictionary<string, object>);
			break;

		case STATE_BEFORE_CANCEL:
			break;

		}
		
		
	}

	//機種変アクション開始処理
	public void updateEndAction_ChangeIssue (Dictionary<string, object> i_json)
	{
		string returnString;		
		// Expects data.transfer_id in the reply; if either key is absent, the cast or the lookup
		// throws.
		returnString = Utility.changeStringItem( ((Dictionary<string, object>)i_json ["data"]) ["transfer_id"] );
		
		called_obj.SendMessage ("setReturnStr", "1");
		called_obj.SendMessage ("UpdateActionReturn", returnString);
	}

	//機種変アクション終了処理
	public void updateEndAction_ChangeEnd (Dictionary<string, object> i_json)
	{
		called_obj.SendMessage ("setReturnStr", "1");


		string returnString = string.Empty;
		// A match of 0 gives "0," with an empty user part. A match of 1 with user_id 123 gives
		// "1,123".
		int result = Utility.changeIntItem( i_json ["match"] );
		if (result == 0) {
			returnString = result.ToString() + ",";
		} else {
			string userId = Utility.changeStringItem( ((Dictionary<string, object>)i_json ["transfer"]) ["user_id"] );

			returnString = result.ToString() + "," + userId;
		}
		called_obj.SendMessage ("UpdateActionReturn", returnString);
	}


	//キャンセルアクション終了処理
	public void updateEndAction_Canceled (Dictionary<string, object> i_json)
	{
		string returnString = Utility.changeStringItem( ((Dictionary<string, object>)i_json ["transfer"]) ["user_id"] );
		
		called_obj.SendMessage ("setReturnStr", "1");
		called_obj.SendMessage ("UpdateActionReturn", returnString);
	}



	/// ////////////////////////////////
	///missedUpdate
	/// /
	public override void missedUpdate (object i_json)
	{
		// The result code is turned into a string for the comparisons below, so a result of -3
		// becomes "-3".
		string returnString = Utility.changeIntItem( (i_json as Dictionary<string, object>) ["result"]).ToString ();

		if (syori_status == STATE_CHG_ISSUE_ERROR) {
			called_obj.SendMessage ("IssueFailMesage");
		} else if (syori_status == STATE_CHANGE_END) {
			Messages.DebugLog("ERROR");
			called_obj.SendMessage ("IssueFailMesage", SendMessageOptions.DontRequireReceiver);
		}else if (syori_status == STATE_CHANGE_CANCEL) {
			Messages.DebugLog("syori_status == STATE_CHANGE_CANCEL");

			// The cancel is resent with the saved TMPUSERID. Passing our own gameObject leaves the
			// status at STATE_CHANGE_CANCEL, so another failure comes back to this branch.
			Update_ModelChg_Cancel (gameObject, PlayerPrefs.GetString("TMPUSERID"), false, false);
		} else if (syori_status == STATE_BEFORE_CANCEL && returnString == "-3") {
			called_obj.SendMessage ("FinishedError");
		} else if (syori_status == STATE_CHANGE_ISSUE) {
			// On an issue failure, "0" retries. "-3" first cancels the user's existing transfer,
			// and successUpdate then reissues. Any other code calls ReStart.
			switch (returnString) {
			case "0":
				//再トライする
				checkReTry (0, 1);
				break;

			case "-3":
				//CancelTransfer()
				syori_status = STATE_CANCEL_ISSUE;
				
				ConnectContainer container = new ConnectContainer ();
				container.url = serverConfig.home_dir + "index/cancelTransfer";
				container.key_value.Add ("user_id", UserData.id);
				updData (container);
				break;
				
			default:
				ReStart ();
				break;
			}
		} else if (syori_status == STATE_CANCEL_ISSUE) {
			//キャンセル成功後の成功ハンドラが現れない場合
			
			Update_ModelChg_Issue (called_obj, newsStr, friendlistStr, approvallistStr, mailreceiveStr, mailreplyStr);
		} else {
			checkReTry (0, 1);
		}
	}
	
	
	
	public override void recvOK_Message ()
	{
		Messages.DebugLog ("recvOK_Message");
	}


	//リトライに失敗した処理
	public override void end_Retry ()
	{
		// When retries run out, control is handed to recvNG_Message, which chooses a fallback by
		// state.
		recvNG_Message();
	}

	public override void recvNG_Message ()
	{
		Messages.DebugLog("syori_status=" + syori_status.ToString());

		// Retry info is reset before any of the fallback requests below are sent.
		resetRetryInfo ();

		if (syori_status == STATE_END_RETRY) {
			Messages.DebugLog ("recvNG_Message  STATE_END_RETRY");
		}else if (syori_status == STATE_CHG_ISSUE_ERROR) {
			Update_ModelChg_Cancel( gameObject, UserData.id.ToString(), false,false );	//Self
		}else if (syori_status == STATE_CHANGE_ISSUE) {
			// The status changes before the self-cancel so that the cancel's own outcome reports
			// IssueFailMesage to the caller. Because the self-call keeps the status, both
			// successUpdate and missedUpdate see STATE_CHG_ISSUE_ERROR.
			syori_status = STATE_CHG_ISSUE_ERROR;
			called_obj.SendMessage ("UpdateTmpUserIDSet");	//機種変情報update時のユーザIDを保存（1のとき）
			Update_ModelChg_Cancel( gameObject, UserData.id.ToString(), false,false );	//Self

		}else if (syori_status == STATE_CHANGE_CANCEL) {
			Update_ModelChg_Cancel (gameObject, PlayerPrefs.GetString("TMPUSERID"), false,false);
		}else if (syori_status == STATE_BEFORE_CANCEL) {
			// This state cancels with the saved USERID; the STATE_CHANGE_CANCEL branch uses
			// TMPUSERID.
			Update_ModelChg_Cancel (gameObject, PlayerPrefs.GetString("USERID"), false,false);
		}else if (syori_status == STATE_CHANGE_END) {
			called_obj.SendMessage ("IssueFailMesage");
		}
		
	}
	



}
