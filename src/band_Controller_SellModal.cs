/*
 * Sell confirmation modal. setActive totals the selected items and shows the count, the summed
 * sell price and a warning when any item has rare_id 3 or higher. OK posts the non-zero item ids
 * as a comma list to the sell endpoint, and btnStatus then decides which follow-up reply
 * setJsonData handles. A failed update refetches the user and compares soundoll with the value
 * saved before selling to decide whether the sale went through. The OK and NG paths refetch the
 * item list, refresh the calling sell screen and hide the modal.
 */
using UnityEngine;
using System.Collections.Generic;

public class band_Controller_SellModal : common_Controller {

	private const int STATE_OFFSET = 0;
	private const int GET_CHECK_USER = 1;
	private const int GET_CHECK_ITEM = 2;
	private const int GET_SUCCESSED_ITEM = 3;  

	private ItemInfo[] myitems;

	public Transform t_grids;

	private GameObject called_obj;

	public UILabel buyItemNum;
	public UILabel buyItemSoundoll;

	public GameObject rare_check;

	private int soundoll_bk;

	//確認OK通信後のメッセージ
	public string pop_message = string.Empty;

	private void Start()
	{
	}

	//通信終了チェック
	void Update()
	{
		checkEnd();
	}

	public void setActive(ItemInfo[] i_items,GameObject obj){
		
		called_obj = obj;
		myitems = i_items;
		makeMyitems ();
		onModal_Appear ();
	}

	private void makeMyitems(){

		//合計数
		int t_cnt = 0;
		//ソウル
		int soulTotal = 0;
		//レアリティチェック
		bool r_check = false;
		foreach (ItemInfo t_item in myitems) {
			// The price is summed over every slot, while the count and the rarity check skip slots
			// whose id is 0.
			soulTotal+=t_item.sell_soundoll;
			if(t_item.id != 0 )
			{
				t_cnt++;
				if(t_item.rare_id >= 3)
				{
					r_check = true;
				}
			}
		}


		//データ設置
		buyItemNum.text = t_cnt.ToString();

		//3桁区切りのカンマ入りで表示
		buyItemSoundoll.text = string.Format("{0:#,0}",soulTotal);

		//レアリティチェック
		rare_check.SetActive(r_check);
		
	}

	/// <summary>
	/// Oks the button.
	/// </summary>
	public void onPushOKButton()
	{
		//売却通信

		string item_ids = string.Empty;
		//カンマでつないでポスト
		bool first_check = true;
		foreach(ItemInfo i_item in myitems)
		{
			if(i_item.id != 0)
			{
				// Example: ids 5, 0, 9 give "5,9"; slots with id 0 are left out.
				if(first_check)
				{
					item_ids = i_item.id.ToString();
					first_check = false;
				}
				else
				{
					item_ids = item_ids + "," + i_item.id.ToString();
				}
			}
		}
		
		// Saved so that, after a failed update, the GET_CHECK_USER branch can tell a sale that
		// landed (soundoll changed) from one that did not.
		soundoll_bk = UserData.soundoll;
		
		btnStatus = STATE_OFFSET;
		
		ConnectContainer con = new ConnectContainer();
		con.url = "http://game-server.example/1/item/sellItem";
		con.key_value.Add("user_id",UserData.id.ToString());
		con.key_value.Add("item_ids",item_ids);
		updData(con);
		
		
	}

	//更新失敗側
	public override void missedUpdate(object i_json)
	{
		recvConnectUpdateError();
		
	}

	public override void recvConnectUpdateError()
	{
		resetRetryInfo ();
		Messages.DebugLog ("========recvConnectUpdateError========");
		// The error path does not assume failure: it fetches the user, and setJsonData decides the
		// outcome by comparing soundoll.
		btnStatus = GET_CHECK_USER;
		ConnectContainer con = new ConnectContainer();
		con.url = "http://game-server.example/1/user/getUser";
		con.key_value.Add("user_id",UserData.id.ToString());
		getJson(con);
		
	}

	//更新成功側
	public override void successUpdate(object i_json)
	{
		Dictionary<string, object> result = (Dictionary<string, object>)i_json;
		Dictionary<string, object> ninfoArray = (Dictionary<string, object>)result ["user"];
		Dictionary<string, object> ninfoValue = (Dictionary<string, object>)ninfoArray ["user"];
		// The new soundoll is read from result.user.user and pushed to the header before the OK
		// popup.
		UserData.soundoll = Utility.changeIntItem (ninfoValue ["soundoll"]);
		ObjectManager.Instance.sceneCon.SetHeaderItems ();
		popOKWindow("アイテムを売却しました。");
	}

	private void minusUserItems()
	{
		foreach (ItemInfo i_item in myitems) {
			foreach(ItemInfo u_items in UserData.itemList)
			{
				if(u_items.id == i_item.id)
				{
					u_items.item_cnt--;
				}
			}
		}
	}

	public override void recvOK_Message()
	{
		// Reloads the item list; its reply takes the default branch of setJsonData, which
		// refreshes the sell screen and closes the modal.
		btnStatus = GET_SUCCESSED_ITEM;
		ConnectContainer con = new ConnectContainer();
		con.url = "http://game-server.example/1/item/getItem";
		con.key_value.Add("user_id",UserData.id.ToString());
		getJson(con);
	}

	//プレイヤー情報とアイテム取得失敗時
	public override void recvConnectError()
	{
		checkReTry(0,0);
	}
	
	//値が正常に入っていない場合
	public override void missedGetJson(object i_json)
	{
		ReStart();
	}

	//jsonからのレスポンスを受け取る
	public override void setJsonData(object i_json)
	{
		// GET_CHECK_ITEM, GET_SUCCESSED_ITEM and any other state share one branch: it stores the
		// item list, refreshes the caller's list via setActive and hides the modal.
		switch (btnStatus) {
		case GET_CHECK_USER:
			UserData.set_User_Info(i_json as Dictionary<string, object>);
			if(soundoll_bk == UserData.soundoll)
			{
				popErrorWindow("アイテムの売却に失敗しました。");
			}
			else
			{
				popOKWindow("アイテムを売却しました。");
			}
			break;
		case GET_CHECK_ITEM:
		case GET_SUCCESSED_ITEM:
		default:
			scene_Controller_UserDat temp_UDat = new scene_Controller_UserDat();
			temp_UDat.set_Item_Info(i_json as List<object>);
			called_obj.GetComponent<band_Controller_ItemSell>().setActive();
			onModal_Hide();
			break;
		}
	}
	
	public override void recvNG_Message()
	{
		// The NG path also reloads the item list and lands in the same setJsonData branch as the
		// OK path.
		btnStatus = GET_CHECK_ITEM;
		ConnectContainer con = new ConnectContainer();
		con.url = "http://game-server.example/1/item/getItem";
		con.key_value.Add("user_id",UserData.id.ToString());
		getJson(con);
	}

	public void onPushCancelButton()
	{
		onModal_Hide ();
	}

}
