/*
 * Shows a paged list of MailRecord entries for one mail type and handles opening and deleting
 * mails. setActive saves the drag panel's clip range, builds the first page and registers the
 * list-add trigger. ListAdd appends further pages and clears the flags that OnListAddButton sets.
 * Opening a record shows ShowMailModal with OnDeleteMailButton as its delete callback. After a
 * deletion reply, all records are destroyed, the MailBox screen refetches as many mails as were
 * shown, and the drag panel returns to its saved state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MailList : common_Controller {

	public	static readonly string PREFAB_NAME = "44_1_MailList";
	public	GameObject	mailListParent;
	public	GameObject	objectListAddButton;
	public	ListAddTrigger	listAddTrigger;
	public	GameObject		dragPanel;

	private	FriendController	rootController;

	private	UIGrid			grid;
	private int				numShowRecord;
	private	int				total;
	private	bool			isMailListUpdate;

	private	MailRecord.MailType	mailType;
	private	Action				onAddGetMail;

	public Action _onAddGetMail {
		set {
			onAddGetMail	= value;
		}
		private get {
			return onAddGetMail;
		}
	}

	private	bool				isOnButton;
	/// <summary>
	/// Saved in setActive so the panel's clipping can be restored after the list is rebuilt.
	/// </summary>
	private	Vector4				clipRange;

	// Use this for initialization
	void Start () {
		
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

	public void setActive(List<MailInfo> in_mailList,string in_headerTitle, int in_total, MailRecord.MailType in_mailType) {

		header_title	= in_headerTitle;

		isOnButton = false;

		// ボタン処理削除
		callBackButton();

		mailType		    = in_mailType;

		// 親コントローラ取得
		rootController	= ObjectManager.Instance.FriendRoot.GetComponent<FriendController>();
		grid		    = mailListParent.GetComponent<UIGrid>();

		listAddTrigger._onListAdd	= OnListAddButton;

		clipRange       = dragPanel.GetComponent<UIPanel>().clipRange;

		numShowRecord	= 0;
		total			= in_total;
		AddRecord(in_mailList);

		isMailListUpdate	= false;

		onMoveItem_Start(gameObject);
	}

	public void ListAdd(List<MailInfo> in_mailList,int in_total) {

		isOnButton		= false;

		total	= in_total;
		AddRecord(in_mailList);

		isMailListUpdate	= false;
	}

	/// <summary>
	/// メールを追加していく
	/// </summary>
	/// <param name="in_mailList"></param>
	private	void	AddRecord(List<MailInfo>	in_mailList) {

		// グリッドに追加
		for (int i=0; i<in_mailList.Count; i++) {

			GameObject	record	= InstantiateObjects("Prefabs/4_FriendItems/","44_2_MailRecord", mailListParent);
			MailRecord	mailRecord	= record.GetComponent<MailRecord>();
			mailRecord.setActive(in_mailList[i],i+numShowRecord,mailType,rootController);
			// Each record opens its mail through this list, which supplies the delete callback to
			// the modal.
			mailRecord._onMailOpen	= OnMailOpenButton;
		}

		grid.repositionNow	= true;
		
		numShowRecord	+= in_mailList.Count;
		// Example: with a total of 15, the more button stays after 10 records and is hidden after
		// 15.
		if(numShowRecord>=total){
			objectListAddButton.SetActive(false);
		} else {
			objectListAddButton.SetActive(true);
		}
	}

	/// <summary>
	/// フレンド追加ボタン処理
	/// </summary>
	public void OnListAddButton() {

		// Both flags are cleared only by ListAdd, so further triggers are ignored until the
		// requested page arrives.
		if(!isMailListUpdate && !isOnButton){
			isOnButton = true;
			isMailListUpdate	= true;
	
			// メール要求
			if(onAddGetMail != null){
				onAddGetMail();
			}
		}
	}

	/// <summary>
	/// サーバーにメール削除依頼を通知
	/// </summary>
	/// <param name="in_mailInfo"></param>
	private void RequestDeleteMail(MailInfo in_mailInfo) {
		scene_Controller_FriendDat	friendDat	= ObjectManager.Instance.cnctManager.getFriendDat();
		friendDat.RequestDeleteMail(new Action<object>(OnRequestDeleteMailSuccess),
		                            in_mailInfo.seqId);
	}

	/// <summary>
	/// サーバーからメール削除依頼通知のレスポンス
	/// </summary>
	/// <param name="in_json"></param>
	private void OnRequestDeleteMailSuccess(object in_json) {

		// Mailの子オブジェクトを全て削除
		for(int i = 0; i < mailListParent.transform.childCount; i++)
		{
			// Object.Destroy takes effect after the current frame, so the child count and indices
			// do not shift during this loop. Children without a MailRecord are kept.
			MailRecord rec = mailListParent.transform.GetChild(i).GetComponent<MailRecord>();
			
			if(rec != null)
			{
				UnityEngine.Object.Destroy(rec.gameObject);
			}
		}
		
		// 再取得
		MailBox box	      = transform.parent.Find(MailBox.PREFAB_NAME).GetComponent<MailBox>();
		// numShowRecord is read here before it is zeroed below, so the refetch asks for as many
		// mails as were on screen.
		box.ReCreate(numShowRecord);
		
		// メール数をリセット
		total = numShowRecord = 0;
		
		// ドラッグパネルをもとに戻す
		dragPanel.GetComponent<UIDraggablePanel>().ResetPosition();
		// Restores the clip range saved in setActive, along with the panel position.
		dragPanel.GetComponent<UIPanel>().clipRange = clipRange;

	}

	public void OnMailOpenButton(MailRecord in_record) {

		GameObject	modal	= InstantiateObjects("Prefabs/4_FriendItems/",ShowMailModal.PREFAB_NAME,rootController.gameObject);
		ShowMailModal	showMailModal	= modal.GetComponent<ShowMailModal>();
		showMailModal.setActive(in_record);
		showMailModal._onDeleteMailButton	= OnDeleteMailButton;
	}

	public void OnDeleteMailButton(MailInfo in_mailInfo) {

		RequestDeleteMail(in_mailInfo);
	}

	/// <summary>
	/// 戻るボタン
	/// </summary>
	private void onPushBackButton() {
		if(!isOnButton){
			isOnButton = true;
			
			onMoveItem_End(gameObject);
	
			endFlg = true;
	
			// メールボックスへ戻る
			GameObject	parent	= transform.parent.Find(MailBox.PREFAB_NAME).gameObject;
			// Backing out reactivates MailBox, which also releases its tap lock.
			parent.GetComponent<MailBox>().setActive();
	
		}
	}
}
