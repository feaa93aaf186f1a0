/*
 * Runs a modal that raises the friend limit by 5. SetActive sets up the back key, shows the modal
 * and fills the shop buttons with the current and raised limits. A confirmed choice asks the
 * server to expand and disables the buttons. On success the new limit is read again, the buttons
 * are reset and a message is shown; either failure handler only turns the buttons back on.
 */
using UnityEngine;

public class FriendSpreadExpand : common_Controller
{
	public scene_Controller_ShopUpdate shopUpdate;	//	ショップの更新
	public ShopButtonProcess shopBtnProc;	//	ショップのボタン処理
	private int friendMax;
	private int afterFriendMax;
	private System.Action onSuccess;

	void Update()
	{
		//	停止中
		checkEnd();
	}

	public void SetActive()
	{
		SetActive(null);
	}

	public void SetActive(System.Action in_funcSuccess)
	{
		//	バックボタンの処理
		androidCallback = OnPushBackButton;
		//	モーダル出現
		onModal_Appear(false);
		onSuccess =  in_funcSuccess;
		//	フレンド上限数
		friendMax = UserData.FriendMax;
		// Example: a limit of 50 shows 50 and 55.
		afterFriendMax = friendMax + 5;
		//	ボタンの処理を初期化
		shopBtnProc.SetActive(
			1
			, friendMax
			, afterFriendMax
			, SelectProcess
			, onModal_Hide
		);
	}

	private void SelectProcess(bool expandFlg)
	{
		if (expandFlg == true)
		{
			Messages.DebugLog("friend expand");
			//	フレンドを拡張できるので購入へ
			Expand();
		}
		else
		{
			Messages.DebugLog("friend expand cancel");
		}
	}

	void Expand()
	{
		//	ショップ情報の拡張をサーバーにリクエスト
		shopUpdate.Update_FriendSpread(gameObject);
		// The buttons stay off until a success or failure handler turns them on again.
		shopBtnProc.SetButtonActive(false);
	}

	public void OnPushBackButton()
	{
		Messages.DebugLog("OnPushBackButton");
		onModal_Hide();
	}
	public void successedShopUpdate()
	{
		friendMax = UserData.FriendMax;
		afterFriendMax = friendMax + 5;
		shopBtnProc.SetButtonActive(true);
		shopBtnProc.SetActive(
			1
			, friendMax
			, afterFriendMax
			, SelectProcess
			, onModal_Hide
		);
		string tmp_mes = "フレンド上限数が" + friendMax + "人に増えました";
		popOKWindow(tmp_mes);
	}

	public void failedUpdateData(object json)
	{
		shopBtnProc.SetButtonActive(true);
		popErrorWindow("フレンド上限数はこれ以上増やせません");
	}

	public void failedUpdateData()
	{
		shopBtnProc.SetButtonActive(true);
	}

	////	ここから親への送信
	public override void recvOK_Message()
	{
		// Called when the parent confirms; runs the optional success action given to SetActive.
		if (onSuccess != null)
			onSuccess();
	}

	public override void recvNG_Message()
	{
		Messages.DebugLog("recvNG_Message");
	}

}
