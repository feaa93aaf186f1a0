/*
 * Shows friend search results as a grid of FriendListRecord entries and asks the FriendSearch
 * screen for the next page when the list-add trigger fires. setActive starts the list and
 * AddFriendList appends later pages. Both clear the flags that OnListAddButton sets, so only one
 * page request is pending at a time.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// フレンド検索リスト表示
/// </summary>
public class FriendSearchList : FriendListBase {

	public static readonly string PREFAB_NAME = "42_1_FriendSearchList";

	public GameObject objectListAddButton;
	public ListAddTrigger	listAddTrigger;

	private int			total;
	private int			numShowRecord;
	private	bool		isFriendListUpdate;
	private	bool		isOnButton;


	public void	setActive(List<FriendInfo> in_friendList,int in_total) {
		// 背面ボタン有効
		init();
		isOnButton	= false;

		total          = in_total;
		numShowRecord  = 0;
		// The trigger calls back only after this assignment, so reaching the end of the list
		// before setActive does nothing.
		listAddTrigger._onListAdd	= new Action(OnListAddButton);

		AddRecord(in_friendList);

		isFriendListUpdate = false;

		onMoveItem_Start(gameObject);
	}

	public void AddFriendList(List<FriendInfo> in_addFriendList,int in_total) {

		isOnButton		= false;

		total	= in_total;

		AddRecord(in_addFriendList);
		isFriendListUpdate	= false;
	}
	
	/// <summary>
	/// フレンド追加
	/// </summary>
	/// <param name="in_friendList">In_friend list.</param>
	private	void	AddRecord(List<FriendInfo>	in_friendList) {

		FriendListBase	friendListBase	= GetComponent<FriendSearchList>();

		// グリッドに追加
		for (int i=0; i<in_friendList.Count; i++) {

			GameObject	record	= InstantiateObjects("Prefabs/4_FriendItems/",FriendListRecord.PREFAB_NAME,friendListParent);
			FriendListRecord	friendRecord	= record.GetComponent<FriendListRecord>();
			// Records are numbered across pages: with 10 already shown, the first record of the
			// next page gets index 10.
			friendRecord.setActive(in_friendList[i],i+numShowRecord,friendListBase,rootController);
		}

		numShowRecord	+= in_friendList.Count;

		// Example: with a total of 25, the more button is shown after 10 and 20 records and hidden
		// once 25 are shown.
		if(numShowRecord>=total){
			objectListAddButton.SetActive(false);
		} else {
			objectListAddButton.SetActive(true);
		}

		grid.repositionNow	= true;
	}
	
	/// <summary>
	/// フレンド追加ボタン処理
	/// </summary>
	public void OnListAddButton() {

		if(!isFriendListUpdate && !isOnButton){
			isOnButton = true;
			isFriendListUpdate	= true;

			FriendSearch	friendSearch	= transform.parent.Find(FriendSearch.PREFAB_NAME).GetComponent<FriendSearch>();
			friendSearch.OnAddGetFriendSearchResult();
		}
	}
	
	public override void OnFriendButton(FriendInfo in_info) {

		// No request modal is opened while another modal is on screen.
		if(!ObjectManager.Instance.sceneCon.modalApearing) {

			GameObject	modal	= InstantiateObjects("Prefabs/4_FriendItems/",FriendSearchRequestModal.PREFAB_NAME,rootController.gameObject);
			FriendSearchRequestModal	requestModal	= modal.GetComponent<FriendSearchRequestModal>();
			requestModal.setActive(in_info);
		}
	}
	
	protected override void onPushBackButton() {
		if(!isOnButton){
			isOnButton = true;
			// 検索画面に戻る
			onMoveItem_End(gameObject);
			endFlg = true;
	
			// Backing out restarts the search screen through setActive, which also releases its
			// tap lock.
			GameObject	parent	= transform.parent.Find(FriendSearch.PREFAB_NAME).gameObject;
			parent.GetComponent<FriendSearch>().setActive();
		}
	}
}
