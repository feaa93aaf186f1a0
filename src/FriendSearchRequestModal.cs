/*
 * Shows a found user's profile in the support-check modal layout and lets the player send a friend
 * request. setActive copies the friend's leader card, last play date and name into a SupportInfo
 * for the base display, then fills the last-login label. The request button checks both players'
 * friend limits before sending. On success the modal hides, and the object ends only after the OK
 * window is confirmed. When the player's own limit is full and below 50, a window offers to open
 * the friend expansion modal.
 */
using UnityEngine;
using System;

public class FriendSearchRequestModal : SupportChkModalBase {

	public static readonly string PREFAB_NAME = "42_2_FriendSearchRequestModal";

	public GameObject soulTitle;
	
	public	UILabel			labelLastLogin;

	private FriendInfo 		friendInfo;

	private GameObject	friendExpandModal;

	public void setActive(FriendInfo in_friendInfo){
		// Stored first because SetActiveObject and OnRequestButton read this field.
		friendInfo = in_friendInfo;

		// リーダーカードの属性返し
		SupportInfo	supportData	= new SupportInfo();
		supportData.leaderCard		= friendInfo.leaderCard;
		supportData.last_play_date	= friendInfo.last_play_date;
		supportData.friend_name		= friendInfo.friend_name;

		// サポートデータからサポート属性ＩＤをとる
		int atributeId	= 0;
		// A friend without a leader card is shown with attribute 0.
		if(supportData.leaderCard!=null){
			atributeId	= supportData.leaderCard.attribute;
		}
		
		// リーダースキル表示
		SetActive(atributeId,supportData,null,null,false);
		
		// 申請中の画面ＵＩ
		androidCallback	= OnCloseButton;
		onModal_Appear(false);

		setLastLoginDate(friendInfo);
		
		// フレンド枠拡張モーダルと友好モーダル表示はセット
		friendExpandModal   = null;
	}
	
	/// <summary>
	/// 共通パーツ・ボタンの表示切替
	/// フレンド検索はボタンを有効にする。
	/// </summary>
	protected override void SetActiveObject(){
		
		// BabyでもGoldenでもフレンドでもない
		friendIcon.SetActive(false);
		guestIcon.SetActive(false);
		guestTextLabel.SetActive(false);
		
		skillTextLabel.gameObject.SetActive(true);		
		soulTitle.SetActive((mySupport.leaderCard != null));
		// The skill text is filled only when the friend has a leader card; otherwise the label
		// keeps its current text.
		if(friendInfo.leaderCard != null){
			skillTextLabel.text = friendInfo.leaderCard.leaderSkill.description;
		}
	}
	
	/// <summary>
	/// フレンド申請通信
	/// </summary>
	private void RequestFriend(){
		scene_Controller_FriendDat friendDat	= ObjectManager.Instance.cnctManager.getFriendDat();
		friendDat.RequestFriend(new Action<object>(OnRequestFriendSuccess),friendInfo.id);
	}

	/// <summary>
	/// フレンド申請完了
	/// </summary>
	/// <param name="in_json">In_json.</param>
	public void OnRequestFriendSuccess(object in_json) {

		// 申請完了後のモーダル
		onModal_Hide();
		// endFlg stays false until recvOK_Message runs, so the object stays alive while the
		// completion window is open.
		endFlg = false;
		popOKWindow("フレンド申請しました");
	}

	// オーケーボタンを押した結果
	public override void recvOK_Message(){
		endFlg	= true;
	}

	private void OnRequestButton() {
		// The other player's limit is checked first: if they have 30 of 30 friends, the error
		// shows even when the player has room.
		if(friendInfo.friend_cnt>=friendInfo.friend_max){
			popErrorWindow("相手のフレンド上限がいっぱいです");
		} else if(UserData.FriendCnt >= UserData.FriendMax){

			// At a limit of 50 or more, no expansion is offered. Below that, for example at 40 of
			// 40, the window offers the expansion modal.
			if(UserData.FriendMax>=50){
				//	拡張不可
				popErrorWindow("フレンド上限に達しているため\nフレンドになれませんでした");		
			} else {
				//	拡張できる
				popOKCancelWindow("フレンド上限に達しているため\nフレンドになれませんでした",
				                  "上限解放","閉じる",
				                  OnPopWindowOK_AddMaxNumFriend,OnPopWindowCancel,null);
			}
	

		} else {
			RequestFriend();
		}
	}
	private void OnPopWindowOK_AddMaxNumFriend() {
		friendExpandModal	= InstantiateObjects("Prefabs/3_ShopItems/","303_FriendSpreadModal",ObjectManager.Instance.MainAnchor);
		friendExpandModal.GetComponent<FriendSpreadExpand>().SetActive(OnFriendExpandSuccess);
	}
	private void OnFriendExpandSuccess() {
		if(friendExpandModal!=null) {
			// Closes the expansion modal through its own back handler and drops the reference, so
			// a second success call does nothing.
			friendExpandModal.GetComponent<FriendSpreadExpand>().OnPushBackButton();
			friendExpandModal	= null;
		}
		
	}
	public void OnPopWindowCancel() {
	}

	private void OnCloseButton() {
		onModal_Hide();
	}

	/// <summary>
	/// 最終ログイン時間表示
	/// </summary>
	/// <param name="in_friendInfo">In_friend info.</param>
	private void setLastLoginDate(FriendInfo in_friendInfo) {

		// 最終ログインから何時間か、何日かをすでに計算した文字列で表示する
		string lastLoginText = string.Empty;
		
		// Expects fixed positions: year at 0 to 3, month at 5 to 6, day at 8 to 9, hour at 11 to
		// 12, minute at 14 to 15 and second at 17 to 18. An empty string leaves the label blank.
		if(in_friendInfo.last_play_date.Length>0){
			DateTime dt = DateTime.Now;
			DateTime lastLoginDate = new DateTime(
				int.Parse(in_friendInfo.last_play_date.Substring(0,4)),		// year
				int.Parse(in_friendInfo.last_play_date.Substring(5,2)),		// month
				int.Parse(in_friendInfo.last_play_date.Substring(8,2)),		// day
				int.Parse(in_friendInfo.last_play_date.Substring(11,2)),	// hour
				int.Parse(in_friendInfo.last_play_date.Substring(14,2)),	// min
				int.Parse(in_friendInfo.last_play_date.Substring(17,2)));	// sec
			long subTime = dt.Ticks - lastLoginDate.Ticks;
			// A tick is 100 ns, so dividing by 10,000,000 gives seconds.
			subTime = subTime/10000000;		// 秒になおす
			long subTime_h = subTime/3600;
			long subTime_d = subTime/(3600*24);
			
			// Example: 30 hours ago gives "1 日前", 5 hours gives "5 時間前", and anything under an
			// hour gives "0 時間前".
			if(subTime_h>23){				// 1日(24時間)より前
				lastLoginText = subTime_d.ToString() + " 日前";
			} else {
				lastLoginText = subTime_h.ToString() + " 時間前";
			}
		}
		labelLastLogin.text	= lastLoginText;
	}
}
