/*
 * Runs the friend search screen. The name and ID buttons read the input labels, lock further taps
 * with isOnButton, and send a request through the friend data connection. OnFriendSearchSuccess
 * turns the returned users into FriendInfo entries. The first non-empty result creates the
 * FriendSearchList screen and slides this one out, and later pages reach the existing list through
 * AddFriendList. Name searches page by SEARCH_LIMIT, and searchKey and searchOffset are kept
 * between calls so OnAddGetFriendSearchResult can ask for the next page. isOnButton is cleared
 * only when an error window closes or when setActive runs, which the result list calls when the
 * user backs out.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Friend search.
/// コントロールオブジェクト
/// </summary>
public class FriendSearch : common_Controller {

	public static readonly string PREFAB_NAME = "42_FriendSearch";

	private enum FriendSearchType {
		NAME,
		ID
	}
	
	/// <summary>
	/// Remembers which search produced the current results, so a request for more results pages
	/// only name searches.
	/// </summary>
	private FriendSearchType    searchType;
	private const int           SEARCH_LIMIT = 10;

	// 親コントローラー
	private FriendController	rootController;

	public UILabel	labelFriendNumMax;
	public UILabel	labelFriendNumCurrent;
	public UIInput	inputName;
	public UIInput	inputId;

	private	List<FriendInfo>	friendList;
	private string				searchKey;
	private	int					searchOffset;
	/// <summary>
	/// Blocks repeated taps. Each button sets it, and it stays set after a successful search, so
	/// the search buttons stay locked while the result list is open.
	/// </summary>
	private	bool				isOnButton;

	// Use this for initialization
	void Start() {
	}

	// Update is called once per frame
	void Update() {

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
	
	public void onPushBackButton() {
		if(!isOnButton){
			isOnButton = true;
	
			// フレンドメニューに戻る
			rootController.BackFromMenu();
	
			onMoveItem_End(gameObject);
			endFlg = true;
		}
	}
	
	public void	setActive() {

		// ボタン処理削除
		callBackButton();

		// Resets the tap lock and the results each time the screen is shown, including the return
		// from the result list.
		isOnButton	 = false;
		friendList   = new List<FriendInfo>();

		labelFriendNumMax.text = UserData.FriendMax.ToString();
		labelFriendNumCurrent.text = "0";

		// 親コントローラ取得
		rootController	= ObjectManager.Instance.FriendRoot.GetComponent<FriendController>();
		rootController.menuIndex	= FriendController.MenuType.FRIEND_SEARCH;

		labelFriendNumCurrent.text = UserData.FriendCnt.ToString();

		onMoveItem_Start(gameObject);

		inputId.text	= string.Empty;
		inputName.text	= string.Empty;
	}

	/// <summary>
	/// フレンド検索名ボタンタップ処理
	/// </summary>
	private void OnFriendSearchNameButton() {
		if(!isOnButton){
			isOnButton = true;
	
			searchKey		= inputName.label.text;	
			// Each new name search starts at the first page, and OnAddGetFriendSearchResult then
			// advances this by SEARCH_LIMIT.
			searchOffset	= 0;
			if(searchKey.Length>0){
				searchType = FriendSearchType.NAME;
				FriendSearchName(searchKey,searchOffset,SEARCH_LIMIT);
			} else {
				popErrorWindow("文字が入力されていません",new Action(OnErrorModalClose));
			}
		}
	}

	/// <summary>
	/// フレンド検索ID ボタンタップ処理
	/// </summary>
	private void OnFriendSearchIDButton() {
		if(!isOnButton){
			isOnButton	= true;
	
			searchKey	= inputId.label.text;
			// The check is on length only: an eight-character entry shows the nine-digit error,
			// and the lock is released when that window closes.
			if(searchKey.Length!=9){
				popErrorWindow("９桁の数字を入力してください",new Action(OnErrorModalClose));
			} else {
				searchType	= FriendSearchType.ID;
				FriendSearchID(searchKey);
			}
		}
	}

	/// <summary>
	/// エラーモーダルが閉じた時のイベント
	/// </summary>
	private void OnErrorModalClose() {
		// Releases the tap lock so the user can search again after an error.
		isOnButton = false;
	}

	/// <summary>
	/// フレンド検索要求(名前検索)
	/// </summary>
	/// <param name="in_name">In_name.</param>
	/// <param name="in_offset">In_offset.</param>
	/// <param name="in_limit">In_limit.</param>
	private void	FriendSearchName(string in_name,int in_offset,int in_limit) {

		scene_Controller_FriendDat friendDat	= ObjectManager.Instance.cnctManager.getFriendDat();
		friendDat.RequestFriendSearchName(new Action<object>(OnFriendSearchSuccess),
		                              in_name,
		                              in_offset,
		                              in_limit);
	}

	/// <summary>
	/// フレンド検索要求(固有ID検索)
	/// </summary>
	/// <param name="in_searchId">In_search identifier.</param>
	private void	FriendSearchID(string in_searchId) {

		scene_Controller_FriendDat friendDat	= ObjectManager.Instance.cnctManager.getFriendDat();
		friendDat.RequestFriendSearchId(new Action<object>(OnFriendSearchSuccess),
		                            in_searchId);
	}

	/// <summary>
	/// フレンド検索結果
	/// </summary>
	/// <param name="in_json">In_json.</param>
	private	void	OnFriendSearchSuccess(object	in_json) {

		Dictionary<string, object>	dicJson	= in_json as Dictionary<string, object>;

		List<object>	list	= dicJson["users"] as List<object>;
			int			total	= Utility.changeIntItem(dicJson["total"]);

		// friendList is replaced only when this response carries users, and the total is passed on
		// so the list can decide whether to offer more.
		if (list.Count > 0) {			// ヒットした
			friendList.Clear();
			foreach (Dictionary<string	, object>	dicFriend     in list) {

				FriendInfo	info	= new FriendInfo();
				info.setFriendData(dicFriend);

				friendList.Add (info);
			}

		}
		
		if(friendList.Count>0){
			// The list screen is looked up by prefab name under the same parent. If it is absent,
			// this is the first hit: the list is created under the root controller and this screen
			// leaves. If it is present, a further page is appended.
			Transform child = transform.parent.Find(FriendSearchList.PREFAB_NAME);
			if(child == null){
				GameObject obj	= InstantiateObjects("Prefabs/4_FriendItems/", FriendSearchList.PREFAB_NAME, rootController.gameObject);
				FriendSearchList friendSearchList = obj.GetComponent<FriendSearchList>();
				friendSearchList.setActive(friendList,total);
				
				onMoveItem_End(gameObject);
			} else {
				GameObject obj = child.gameObject;
				FriendSearchList friendSearchList = obj.GetComponent<FriendSearchList>();
				friendSearchList.AddFriendList(friendList,total);
			}
		} else {
			// When nothing was found, this error window's close handler unlocks the buttons.
			popErrorWindow("指定のユーザーはいません",new Action(OnErrorModalClose));
		}
	}

	public void OnAddGetFriendSearchResult() {
		
		// フレンド追加要求
		if(searchType==FriendSearchType.NAME){
			// Example: with a limit of 10, successive pages use offsets 0, 10 and 20.
			searchOffset += SEARCH_LIMIT;
			FriendSearchName(searchKey,searchOffset,SEARCH_LIMIT);
		} else if(searchType==FriendSearchType.ID){

			// ID検索の場合はボタンが表示されないので処理はありえない
		}
	}

}
