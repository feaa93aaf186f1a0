/*
 * Drives the mail box screen. The receive and send buttons pick a mail type, reset the offset and
 * request the first page of SEARCH_LIMIT mails. OnRequestMailListSuccess converts the "present"
 * entries into MailInfo objects, creates the MailList screen on the first result, and appends
 * later pages to it through ListAdd. MailList calls back into OnAddGetMail for the next page and
 * into ReCreate after a deletion. mailList is cleared before every request, so each response holds
 * only its own page.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MailBox : common_Controller {
	
	public const string PREFAB_NAME		= "44_MailBox";
	private const int	SEARCH_LIMIT			= 10;

	// 親コントローラー
	protected FriendController	rootController;

	private int					searchOffset;
	private	List<MailInfo>		mailList;

	/// <summary>
	/// Selects which server list is requested and which headline the list gets. It is set to
	/// RECEIVE in Start and changed by the two list buttons.
	/// </summary>
	private MailRecord.MailType	mailType;

	private enum RequestType {
		MAIL_READED,
		MAIL_GET
	}
	private RequestType requestType;
	private	bool		isOnButton;
	
	// Use this for initialization
	void Start () {

		mailType = MailRecord.MailType.RECEIVE;
	}
	
	// Update is called once per frame
	void Update () {
		
		// 各画面共通処理
		checkEnd();	
	}

	/// <summary>
	/// ヘッダ登録
	/// </summary>
	public void	CallHeader() {

		// ボタン処理削除
		callBackButton();
	}

	public void setActive() {

		// ボタン処理削除
		callBackButton();

		isOnButton = false;
		mailList = new List<MailInfo>();

		// 親コントローラ取得
		rootController	= ObjectManager.Instance.FriendRoot.GetComponent<FriendController>();
		rootController.menuIndex	= FriendController.MenuType.MAIL_BOX;

		onMoveItem_Start(gameObject);
	}

	public void ReCreate(int in_showCount) {

		mailList.Clear();
		// Refetches from the start with a limit equal to the count already shown: for example, 20
		// shown asks for offset 0, limit 20.
		RequestMailList(0,in_showCount);
	}

	public void OnAddGetMail() {
		mailList.Clear();
		// Example: after the first page, offsets advance to 10, 20, 30.
		searchOffset += SEARCH_LIMIT;
		RequestMailList(searchOffset,SEARCH_LIMIT);
	}

	/// <summary>
	/// サーバーにメールの取得をリクエスト
	/// </summary>
	/// <param name="in_offset"></param>
	/// <param name="in_limit"></param>
	private void RequestMailList(int in_offset,int in_limit) {

		scene_Controller_FriendDat	friendDat	= ObjectManager.Instance.cnctManager.getFriendDat();

		if(mailType==MailRecord.MailType.RECEIVE) {
			friendDat.RequestReceiveMailList(new Action<object>(OnRequestMailListSuccess),
			                                 in_offset,in_limit);
		} else if(mailType==MailRecord.MailType.SEND) {
			friendDat.RequestSendMailList(new Action<object>(OnRequestMailListSuccess),
			                                 in_offset,in_limit);
		}
	}

	private void OnRequestMailListSuccess(object in_json) {

		Dictionary<string, object>	dicJson	= in_json as Dictionary<string, object>;
		
		// Total count from the server, which the list uses to hide its more button.
		int listCount = Utility.changeIntItem(dicJson["cnt"]);

		List<object>	listMailData	= dicJson["present"] as List<object>;
		if(listMailData.Count > 0) {

			foreach(Dictionary<string,object> item in listMailData){
				MailInfo	mailInfo	 = new MailInfo(item);
				mailList.Add(mailInfo);
			}

			// 送信メールは既読表示ｔぽする
			if(mailType==MailRecord.MailType.SEND){
				// Sent mail is marked read so that no new mark appears on it.
				foreach(MailInfo item in mailList) {
					item.readed	= true;
				}
			}
			
			Transform	child	= transform.parent.Find(MailList.PREFAB_NAME);
			GameObject obj;
			bool isCreate = false;
			if(child == null){
				obj	= InstantiateObjects("Prefabs/4_FriendItems/", MailList.PREFAB_NAME, rootController.gameObject);

				isCreate =true;

			} else {
				obj = child.gameObject;
			}
			
			MailList listComponent = obj.GetComponent<MailList>();
			
			
			// An existing list just appends. A new one slides in over this screen and gets the
			// headline for the mail type plus the callback for more mails.
			if(isCreate == false){
				listComponent.ListAdd(this.mailList,listCount);
			} else
			if(mailType==MailRecord.MailType.RECEIVE){
				onMoveItems_StartMove(obj,gameObject);
				listComponent.setActive(this.mailList,"受信メール一覧",listCount,mailType);
				listComponent._onAddGetMail	= new Action(OnAddGetMail);
			} else if(mailType==MailRecord.MailType.SEND){
				onMoveItems_StartMove(obj,gameObject);
				listComponent.setActive(this.mailList,"送信メール一覧",listCount,mailType);
				listComponent._onAddGetMail	= new Action(OnAddGetMail);
			}
		} else {
			// With no mails, the tap lock is released at once; after a successful first load it
			// stays set until setActive runs again.
			isOnButton = false;
			if(mailType==MailRecord.MailType.RECEIVE) {
				popErrorWindow("受信メールがありません", OnPopWindowError);
			} else if(mailType==MailRecord.MailType.SEND) {
				popErrorWindow("送信メールがありません", OnPopWindowError);
			}
		}
	}

	// 受信ボタン
	private void OnReceiveListButton() {
		if(!isOnButton){
			isOnButton = true;
		
			searchOffset	= 0;
			mailType		= MailRecord.MailType.RECEIVE;
			mailList.Clear();
			RequestMailList(searchOffset,SEARCH_LIMIT);
		}
	}

	// 送信ボタン
	private void OnSendListButton() {
		if(!isOnButton){
			isOnButton = true;
	
			searchOffset	= 0;
			mailType		= MailRecord.MailType.SEND;
			mailList.Clear();
			RequestMailList(searchOffset,SEARCH_LIMIT);
		}
	}
	
	// 戻るボタン
	private void onPushBackButton() {
		if(!isOnButton){
			isOnButton = true;
	
			// フレンドメニューに戻る
			rootController.BackFromMenu();
	
			onMoveItem_End(gameObject);
			endFlg = true;
		}
	}

	private void OnPopWindowError(){

	}
}
