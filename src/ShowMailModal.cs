/*
 * Shows one mail's sender, title and body from a MailRecord, with a button layout that depends on
 * whether the mail was received or sent. Received mail from a friend gets a reply button, which
 * opens SendMailModal for that friend. Deletion asks for confirmation, hides this modal and hands
 * the MailInfo to the delete callback. The list assigns that callback after setActive, because
 * setActive clears it.
 */
using UnityEngine;
using System;

public class ShowMailModal : common_Controller {
	
	public	static readonly string PREFAB_NAME	= "44_3_ShowMailModal";

	public	UILabel			labelMailHeader;
	public	UILabel			labelTitle;
	public	UILabel			labelSubject;
	public	UILabel			labelBody;

	public GameObject objectReplyButton;		// 返信ボタン
	public GameObject objectDeketeButton;		// 削除ボタン
	public GameObject objCloseButton;			// 閉じるボタン

	public	UILabel	lblHeadliner;	//	見出し

	// 親コントローラー
	private	FriendController	rootController;
	private MailRecord		mailRecord;

	private	Action<MailInfo>	onDeleteMailButton;
	public	Action<MailInfo>	_onDeleteMailButton {
		private get {
			return onDeleteMailButton;
		}
		set {
			onDeleteMailButton	= value;
		}
	}

	void Update () {
		
		// 各画面共通処理
		checkEnd();	
	}

	/// <summary>
	/// データをセットして画面を表示する
	/// </summary>
	/// <param name="in_record">In_record.</param>
	public void setActive(MailRecord in_record) {

		androidCallback	= OnCloseButton;
		onModal_Appear(false);

		mailRecord		   = in_record;
		// labelTitle holds the sender name, which OnReplyButton later passes on as the recipient's
		// name.
		labelTitle.text    = in_record._mailInfo.sendName;
		labelSubject.text  = in_record._mailInfo.mailTitle;
		labelBody.text     = in_record._mailInfo.subject;

		// 親コントローラ取得
		rootController	   = ObjectManager.Instance.FriendRoot.GetComponent<FriendController>();

		// ボタンの表示(初期化)
		objectReplyButton.SetActive(false);
		objectDeketeButton.SetActive(true);
		objCloseButton.SetActive(true);

		// 受信ならへんしん
		if(mailRecord._mailType==MailRecord.MailType.RECEIVE){

			lblHeadliner.text = "受信メール";
			// Only friend mail (friendId not 0) can be answered. When the reply button is shown,
			// the close button moves to x 0, y -120.
			if(in_record._mailInfo.friendId!=0){
				objectReplyButton.SetActive(true);
				
				// 間にへんしん
				Vector3	pos	= objCloseButton.transform.localPosition;
				pos.x	= 0.0f;
                pos.y   = -120.0f;
				objCloseButton.transform.localPosition	= pos;
			} else {
				objCloseButton.SetActive(true);

			}

		// 送信メール
		} else if(mailRecord._mailType==MailRecord.MailType.SEND){
			lblHeadliner.text = "送信メール";
			objCloseButton.SetActive(true);
		}

		// 前のモーダルでセットされていたら、コールバックをnullにしておく
		_onDeleteMailButton	= null;
	}

	/// <summary>
	/// 返信ボタン処理
	/// </summary>
	private void OnReplyButton() {

		// 自分を消して
		onModal_Hide();
		// 友好メール送信モーダルはIDとか名前が必要なので、渡してやる
		GameObject	modal	= InstantiateObjects("Prefabs/4_FriendItems/",SendMailModal.PREFAB_NAME,rootController.gameObject);
		SendMailModal	sedModal	= modal.GetComponent<SendMailModal>();
		sedModal.SetActive(mailRecord._mailInfo.friendId,labelTitle.text);
	}

	/// <summary>
	/// 削除ボタン処理
	/// </summary>
	private void OnDeleteButton() {

		popOKCancelWindow("メールを削除してもよろしいですか？","はい","いいえ",
		                  OnPopWindowOK_DeleteMail,OnPopWindowCancel,null);
	}

	/// <summary>
	/// 削除の確認画面で「はい」を押したら
	/// 自分のウィンドウを閉じて、リストの展開を実行してもらう
	/// </summary>
	private void OnPopWindowOK_DeleteMail() {

		// The modal hides before the callback runs, so the list rebuild starts with this modal
		// already closed.
		onPushBackButton();
		if(_onDeleteMailButton != null){
			_onDeleteMailButton(mailRecord._mailInfo);
		}
	}

	private void OnPopWindowCancel() {
		// Cancel closes the mail modal as well, not only the confirmation window.
		onPushBackButton();

	}

	/// <summary>
	/// 閉じるボタン処理
	/// </summary>
	private void OnCloseButton() {
		onPushBackButton();
	}

	private void onPushBackButton() {
		// 自分を消して
		onModal_Hide();
		// メールリストは消さない
	}
}
