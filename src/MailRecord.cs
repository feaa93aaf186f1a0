/*
 * Displays one mail row: the sender, the subject, a new mark for unread mail and the age of the
 * mail. The MailInfo and mail type are exposed read-only to the modal. Tapping an unread mail
 * first reports it as read to the server and opens it only in the reply handler. Read mail opens
 * at once through the callback that the list sets.
 */
using UnityEngine;
using System;

public class MailRecord : common_Controller {
	
	public	enum MailType {
		RECEIVE,
		SEND
	}
	
	public	const string	PREFAB_NAME	= "44_2_MailRecord";
	
	public	UILabel		labelMailTitle;
	public	UILabel		labelMailSubject;
	public	UILabel		labelReceivedDate;
	public	GameObject	objectNewMark;
	public	UIImageButton	buttonMail;


	public	Color		normalMailColor;
	public	Color		friendMailColor;

	private	FriendController	rootController;

	private MailType	mailType;
	public	MailType	_mailType	{
		get {
			return mailType;
		}
		private set {
			mailType	= value;
		}
	}
	
	private MailInfo	mailInfo;
	public	MailInfo	_mailInfo	{
		get {
			return mailInfo;
		}
		private set {
			mailInfo	= value;
		}
	}

	private int			index;				// リストの通し番号

	private	Action<MailRecord>	onMailOpen;
	public	Action<MailRecord> _onMailOpen {
		set {
			onMailOpen	= value;
		}
		private get {
			return onMailOpen;
		}
	}

	void Awake() {
		_onMailOpen = null;
	}

	public void setActive(MailInfo in_info,int in_index,MailType in_mailType,FriendController in_rootController) {

		index				= in_index;
		mailInfo			= in_info;
		mailType	        = in_mailType;
		rootController		= in_rootController;
		// Appends the suffix that Utility.SetGridSortNo returns for this index to the object's
		// name.
		name				+= Utility.SetGridSortNo(in_index,3,gameObject);
		
		// 新規
		objectNewMark.SetActive(!in_info.readed);

		// メールの受信日時
		setLoginDate();

		// A friendId of 0 marks mail not sent by a friend. Its sender name is replaced in the
		// shared MailInfo, so ShowMailModal shows the same text.
		if(mailInfo.friendId==0){
			mailInfo.sendName			= "運営より";
			buttonMail.target.color 	= normalMailColor;		// 運営からの色
		} else {
			buttonMail.target.color 	= friendMailColor;		// フレンドからの色
		}

		// メールタイトル
		labelMailTitle.text		    	= mailInfo.sendName;			// 送信者の名前

		// メールサブジェクト
		labelMailSubject.text	    	= mailInfo.mailTitle;			// サブジェクト

		// ボタンの初期化(押されていないルック)
		buttonMail.target.color		= Color.white;
	}

	private void setLoginDate() {
		// 受信から何時間か、何日かをすでに計算した文字列で表示する
		string lastLoginText = string.Empty;
		
		// Uses the same fixed-position parsing as the last-login display: for example, mail sent
		// 50 hours ago shows "2 日前" and 23 hours shows "23 時間前".
		if(mailInfo.sendDataTime.Length>0){
			DateTime dt = DateTime.Now;
			DateTime lastLoginDate = new DateTime(
				int.Parse(mailInfo.sendDataTime.Substring(0,4)),		// year
				int.Parse(mailInfo.sendDataTime.Substring(5,2)),		// month
				int.Parse(mailInfo.sendDataTime.Substring(8,2)),		// day
				int.Parse(mailInfo.sendDataTime.Substring(11,2)),	// hour
				int.Parse(mailInfo.sendDataTime.Substring(14,2)),	// min
				int.Parse(mailInfo.sendDataTime.Substring(17,2)));	// sec
			long subTime = dt.Ticks - lastLoginDate.Ticks;
			subTime = subTime/10000000;		// 秒になおす
			long subTime_h = subTime/3600;
			long subTime_d = subTime/(3600*24);
			
			if(subTime_h>23){				// 1日(24時間)より前
				lastLoginText = subTime_d.ToString() + " 日前";
			} else {
				lastLoginText = subTime_h.ToString() + " 時間前";
			}
		}
		
		labelReceivedDate.text	= lastLoginText;
	}
	
	/// <summary>
	/// メール本文を開く
	/// </summary>
	private void OpenMail() {
		// Opening does nothing until the list has set the callback.
		if(_onMailOpen != null){
			_onMailOpen(this);
		}
	}

	/// <summary>
	/// メール既読の通知
	/// </summary>
	private void RequestMailRead() {

		//　サーバに既読した事を伝える
		scene_Controller_FriendDat	friendDat	= ObjectManager.Instance.cnctManager.getFriendDat();
		friendDat.RequestMailRead(new  Action<object>(OnRequestMailReadSuccess),
		                          mailInfo.seqId);
	}

	/// <summary>
	/// 未読を既読にしたときのレスポンス
	/// </summary>
	/// <param name="in_json"></param>
	private void OnRequestMailReadSuccess(object in_json) {
		// 新規マークを消す
		objectNewMark.SetActive(false);
		// The flag is set here, in the server reply handler, so the mail opens only after the read
		// report is answered.
		mailInfo.readed	= true;
		OpenMail();
	}

	private void OnMailOpenButton() {

		// 未読なら既読のリクエストを送る
		if(!mailInfo.readed){
			RequestMailRead();
		} else {
			// 既読ならメールの本文を開く
			OpenMail();
		}	
	}
}
