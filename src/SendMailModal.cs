/*
 * Lets the player write a message to a friend whose ID and name are supplied by SetActive, then
 * sends it through the friend data connection. An empty message shows an error instead of sending.
 * After the reply the modal hides, and when error_status is 0 an OK window appears whose
 * confirmation ends the object.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SendMailModal : common_Controller {

	public static readonly string PREFAB_NAME = "SendMailModal";

	public	UILabel	labelName;
	public	UILabel	labelTitle;
	public	UILabel	labelMessage;

	/// <summary>
	/// Recipient of the message. It is set only in SetActive, so that call must come before
	/// sending.
	/// </summary>
	private	long	friendId;

	public void SetActive(long in_friendId, string in_friendName) {

		androidCallback	= OnCloseButton;
		onModal_Appear(false);

		labelName.text		= in_friendName;
		labelTitle.text		= string.Empty;
		labelMessage.text	= string.Empty;

		friendId	=	in_friendId;
	}
	
	/// <summary>
	/// Closeボタン処理
	/// </summary>
	private void OnCloseButton() {
		onModal_Hide();
	}

	
	/// <summary>
	/// send button
	/// </summary>
	private void OnSendButton() {
		
		string	message	= labelMessage.text;
		
		if(message.Length > 0){
			FriendSendMessage();
		}  else {
			popErrorWindow("メッセージが未入力です");
		}
	}
	
	/// <summary>
	/// フレンドにメッセージを送ります
	/// </summary>
	private void FriendSendMessage() {
		scene_Controller_FriendDat	friendDat	= ObjectManager.Instance.cnctManager.getFriendDat();
		friendDat.RequestSendMessage(new Action<object>(OnRequestSendMessageSuccess),
		                               friendId, labelTitle.text, labelTitle.text, labelMessage.text);
	}

	private void OnRequestSendMessageSuccess(object in_json) {

		// 送信完了後のモーダル
		onModal_Hide();

		Dictionary<string, object>	errorJson	= in_json as Dictionary<string, object>;

		int errorCode = Utility.changeIntItem(errorJson,"error_status", 0);
		// With a non-zero code, the modal is hidden without a success window.
		if(errorCode==0) {
			
			// 成功メッセージを表示して、終了
			popOKWindow("メッセージを送信しました");
		}
	}

	// オーケーボタンを押した結果
	public override void recvOK_Message(){
		endFlg	= true;
	}
}
