/*
 * Builds and shows a scrollable grid of the player's cards, filtered and sorted, for the deck,
 * enhance, sell and deck-view pages. setActive either uses a card list it is given or requests
 * every card of the user through getJson; the reply reaches setJsonData. Both paths wrap each card
 * in a CardListInfo, mark deck use, sort, and rebuild the grid. The grid is rebuilt by a coroutine
 * that creates a few prefabs per frame. Filter choices set flags on each card and then re-sort
 * through SortCardList(CARD_SORT_TYPE), which also runs the completion callback again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BromideControllerList : common_Controller {

	public enum BROMIDE_MENU_PAGE_STATUS
	{
		DECKEDIT = 1,	// 編成の一覧
		ENCHANT = 2,	// 強化の一覧
		SELL = 3, 		// 売却の一覧
		SHOWDECK = 4,
	}

	/// <summary>
	/// PlayerPrefs key that keeps the last sort name between sessions; InitSortList reads it and
	/// both SortCardList overloads write it.
	/// </summary>
	const string SORT_KEY = "LAST_SORT";

	const int NOT_SELECTED_NUM = -1;	// 未選択のカードNo.

	protected enum STATE
	{
		GET_DATA = 0,
		NORMAL,
		END
	}
	protected STATE state;

	public GameObject setPrefab;	//bromideのprefab
	public GameObject itemPrefab;	//itemのprefab


	/// <summary>
	/// True while the CreateCardPrefab coroutine is running, so makeCardObject knows to stop it
	/// before starting a new build.
	/// </summary>
	bool isCreatePrefabRun = false;

	public const int ONE_LINE_CNT = 5;	//横向きの数
	public const int card_wide = 110;	//プレハブの横サイズ
	/// <summary>
	/// Negative so that each new row is placed below the one before it.
	/// </summary>
	public const int card_height = -120;	//プレハブの高さ

	/// <summary>
	/// Stored by setActive and invoked again by SortCardList(CARD_SORT_TYPE) after every filter or
	/// sort rebuild.
	/// </summary>
	protected System.Action CardMakeEnd;			//お呼び出し元に終わった通知を返す
	protected List<CardListInfo> CardList;
	protected CardInfo selectedCard;
	protected DeckInfo nowDeckInfo;

	protected string selectionSortKey = string.Empty;

	public UIPanel gridPanel;		//カード一覧を表示してるパネル
	public Transform uiGridObj;
	/// <summary>
	/// Clip range and position of gridPanel saved in setActive; makeCardObject restores them so
	/// each rebuild starts scrolled back to the top.
	/// </summary>
	Vector4 gridClipOrg;
	Vector3 gridPositionOrg;

	private Vector3 grid_pos_bk = new Vector3(0,0,0);

	/// <summary>
	/// Row factor used by getGridPosition; makeCardObject sets it to 0.2, one over ONE_LINE_CNT, so
	/// truncating index times this factor gives the row number.
	/// </summary>
	float one_height;

	/// <summary>
	/// Compared as an int with BROMIDE_MENU_PAGE_STATUS; when it equals SHOWDECK, GetSortParam
	/// drops the deck-first sort key.
	/// </summary>
	public int callPageStatus;		// 一つ前で使用したカードコントロール

	protected List<CARD_FILTER_TYPE> filterList;

	public GameObject sortButton;

	/// <summary>
	/// Loads the saved sort key, or the name of NEW on first run. It sorts right away only if
	/// CardList is already set; otherwise OnSelectionChange does nothing and setListActive sorts
	/// later.
	/// </summary>
	protected virtual void InitSortList()
	{
		// 初回起動時は、ソートを「新しい順」にする
		selectionSortKey = PlayerPrefs.GetString(SORT_KEY,CardSort.sortNameDic[CARD_SORT_TYPE.NEW]);
		if (selectionSortKey != string.Empty) {
			OnSelectionChange();
		}
	}

	public virtual void setActive(DeckInfo nowDeck, List<CardInfo> cardlist, CardInfo i_selected, System.Action callback) {

		// A null selection becomes an empty CardInfo so that checkCardSelected can always compare
		// seq_id without a null check.
		if (i_selected == null)
		{
			i_selected = new CardInfo();
		}
		selectedCard = i_selected;

		isCreatePrefabRun = false;
		gridClipOrg = gridPanel.clipRange;
		gridPositionOrg = gridPanel.transform.localPosition;

		InitSortList();

		CardMakeEnd = callback;
		nowDeckInfo = nowDeck;

		if (cardlist != null) {
			Messages.DebugLog("cardList!=null");

			List<CardListInfo> cardListInfo = MakeCardListData(cardlist);
			setListActive(cardListInfo, selectedCard, CardMakeEnd);

		} else {

			Messages.DebugLog("cardList is null -> GetData");
			// The grid is built only when the server reply comes back through setJsonData; until
			// then Update stays in GET_DATA.
			state = STATE.GET_DATA;
			//cardListのデータがnullなので取りに行く
			ConnectContainer connect = new ConnectContainer();
			connect.url = "http://real.cardgame.example/1/card/getCardDataAll";
			connect.key_value.Add("user_id", UserData.id.ToString());
			getJson(connect);

		}
	}

	//コネクトで呼ばれる
	public override void setJsonData(object i_json) {

		// The reply is expected to be a list of card dictionaries. Each one becomes a CardInfo in
		// makeCardData.
		makeCardData(i_json as List<object>);

	}
		
	//送られてきたカードのjsonを処理
	void makeCardData(List<object> i_cardL) {

		List<CardInfo> cardlist = new List<CardInfo>();

		foreach (object card in i_cardL) {

			CardInfo cardInfo = new CardInfo(card as Dictionary<string, object>);

			cardlist.Add(cardInfo);
		}

		// Caches the fresh list on the shared BromideRoot, when one exists, before building the
		// grid.
		if (ObjectManager.Instance.BromideRoot != null) {
			ObjectManager.Instance.BromideRoot.cardList = cardlist;
		}

		List<CardListInfo> cardListInfo = MakeCardListData(cardlist);
		setListActive(cardListInfo, selectedCard, CardMakeEnd);
	}

	/// <summary>
	/// Wraps each card with its starting index and deck-use flags. The index is only provisional,
	/// because sorting renumbers it afterwards.
	/// </summary>
	private List<CardListInfo> MakeCardListData(List<CardInfo> cardlist)
	{
		//呼ばれた人にカードの情報を返してもらう
		List<CardListInfo> cards = new List<CardListInfo>();

		for (int c = 0; c < cardlist.Count; c++) {

			CardListInfo getCard = new CardListInfo();
			getCard.myIndex = c;
			getCard.selected = false;
			getCard.mycard = cardlist[c];

			checkDeckUsed(getCard);

			cards.Add(getCard);
		}

		return cards;
	}
		
	public void OnSelectionChange()
	{
		if (CardList != null) {
			Messages.DebugLog("====OnSelectionChange===" + selectionSortKey);
			SortCardList();
		}
	}

	protected virtual void SortCardList()
	{
		// Nothing happens for an empty key, so the list keeps its current order and the saved key
		// is left unchanged.
		if (selectionSortKey != string.Empty) {
			CARD_SORT_TYPE sortType = CardSort.GetSortType(selectionSortKey);

			Messages.DebugLog("## COMMON");
			CardList.Sort( (CardListInfo a,CardListInfo b)
				=> { return GetSortParam(sortType, a, b);});

			// myIndex must follow the sorted order, because makeObjectOne places each prefab at
			// getGridPosition(myIndex).
			for(int i=0; i<CardList.Count; i++) {
				CardList[i].myIndex = i;
			}

			PlayerPrefs.SetString(SORT_KEY,selectionSortKey);
		}
	}

	protected virtual CARD_SORT_TYPE DefaultSort()
	{
		return CARD_SORT_TYPE.RARE;
	}

	public bool isDeckFirstSort = true;		// ソートが戻ってきた時に、デッキ編成中カードを優先するか

	/// <summary>
	/// Handles sorting after a filter change. It can replace the requested sort type, sorts and
	/// renumbers the list, saves the name of the type actually used, rebuilds the grid, sets NORMAL
	/// and invokes CardMakeEnd. Returns at once if no list exists yet.
	/// </summary>
	protected virtual void SortCardList(CARD_SORT_TYPE sortType)
	{
		if (CardList == null) {
			return;
		}
		
		// A FILTER sort becomes SOUL_RED as soon as any card still has isFilterElementSoulType
		// set.
		if (sortType == CARD_SORT_TYPE.FILTER) {
			foreach (CardListInfo card in CardList) {
				if (card.mycard.isFilterElementSoulType) {
					sortType = CARD_SORT_TYPE.SOUL_RED;
					break;
				}
			}
		}

		//ソウルの種類を全て選択していたら種類のソートにする
		if (filterList.Count != 0) {
			int soulTypeCount = 0;
			foreach (CARD_FILTER_TYPE filter in filterList) {
				switch (filter) {
				case CARD_FILTER_TYPE.SOUL_RED:		//赤
				case CARD_FILTER_TYPE.SOUL_BLUE:	//青
				case CARD_FILTER_TYPE.SOUL_GREEN:	//緑
				case CARD_FILTER_TYPE.SOUL_YELLOW:	//黄
				case CARD_FILTER_TYPE.SOUL_PURPLE:	//紫
					soulTypeCount++;
					break;
				default:
					break;
				}
			}

			// Each of the five soul colours is listed, so a count of 5 means every colour was
			// selected, and the cards are then sorted by soul type as SOUL_RED.
			if (soulTypeCount == 5) {
				sortType = CARD_SORT_TYPE.SOUL_RED;
			}
		}

		CardList.Sort( (CardListInfo a,CardListInfo b)
			=> { return GetSortParam(sortType, a, b);});
		for(int i=0; i<CardList.Count; i++) {
			CardList[i].myIndex = i;
		}

		string sortName = CardSort.sortNameDic[sortType];
		PlayerPrefs.SetString(SORT_KEY,sortName);

		uiGridObj.gameObject.SetActive(true);

		checkCardSelected();
		makeCardObject();

		state = STATE.NORMAL;

		if (CardMakeEnd != null) {
			CardMakeEnd();
		}
	}

	// 指定したソート順序で比較
	public int GetSortParam(CARD_SORT_TYPE sortType, CardListInfo a, CardListInfo b)
	{
		// Builds the key list anew for each comparison. Unless the page is SHOWDECK, deck use
		// comes first, in the isDeckFirstSort direction, and the chosen type breaks ties.
		// CardSort.GetSortParam combines the keys.
		bool sortOrder = IsSortOrder();

		CardSort.SortSetting[] sortSettingList = null;

		List<CardSort.SortSetting> sortSettings = new List<CardSort.SortSetting>();
		if (callPageStatus != (int)BROMIDE_MENU_PAGE_STATUS.SHOWDECK) {
			sortSettings.Add(new CardSort.SortSetting(CARD_SORT_TYPE.DECK_USED, isDeckFirstSort));
		}
		sortSettings.Add(new CardSort.SortSetting(sortType, sortOrder));

		sortSettingList = sortSettings.ToArray();

		return CardSort.GetSortParam(sortSettingList, a, b);
	}

	// ソートの順序を取得する(true:昇順 false:降順)
	protected virtual bool IsSortOrder() {
		return true;
	}

	/// <summary>
	/// Shared end point of both loading paths. It marks the selected card, sorts by the saved key,
	/// rebuilds the grid, sets NORMAL and invokes the callback given here.
	/// </summary>
	public void setListActive(List<CardListInfo> i_cardlist, CardInfo i_selected, System.Action callback) {

		CardList = i_cardlist;
		selectedCard = i_selected;

		uiGridObj.gameObject.SetActive(true);

		checkCardSelected();
		SortCardList();
		makeCardObject();

		state = STATE.NORMAL;

		if (callback != null) {
			callback();
		}
	}
		
	protected void checkCardSelected() {
		if (CardList != null && selectedCard != null) {
			foreach (CardListInfo nowcard in CardList) {
				// Matches by seq_id, so an empty CardInfo selection marks only cards whose seq_id
				// equals its default value.
				nowcard.selectedCard = (nowcard.mycard.seq_id == selectedCard.seq_id);
			}
		}
	}

	/// <summary>
	/// Sets deckUsed for one card. With a current deck it checks that deck and the leader. Without
	/// one, it checks every deck in DeckData.deckList.
	/// </summary>
	protected virtual void checkDeckUsed(CardListInfo i_card)
	{
		checkCardSelected();

		i_card.deckUsed = false;

		//デッキの数検索
		if (nowDeckInfo != null) {
			foreach (CardInfo deckCard in nowDeckInfo.cardList) {
				if (deckCard.seq_id == i_card.mycard.seq_id) {
					i_card.deckUsed = true;
					break;
				} else {
					// Each deck card that fails to match before the card's own entry clears
					// isLeader. The leader check below then sets it again only for the deck's
					// leader.
					i_card.mycard.isLeader = false;
				}
			}

			if (nowDeckInfo.getLeader != null) {
				if(i_card.mycard.seq_id == nowDeckInfo.getLeader.seq_id) {
					i_card.mycard.isLeader = true;
				}
			}
		} else {
			foreach (DeckInfo deck in DeckData.deckList) {

				foreach (CardInfo deckCard in deck.cardList) {
					if (deckCard.seq_id == i_card.mycard.seq_id) {
						i_card.deckUsed = true;
						// This break leaves only the inner loop. The remaining decks are still
						// scanned, but deckUsed stays true.
						break;
					}
				}
			}
		}
	}
		
	protected void makeCardObject() {
		one_height = 0.2f;
		gridPanel.clipRange = gridClipOrg;
		gridPanel.transform.localPosition = gridPositionOrg;

		DestroyAllChildren(uiGridObj);

		if (isCreatePrefabRun == true) {
			isCreatePrefabRun = false;
			// The coroutine is started by name, which is what lets StopCoroutine end a build that
			// is still running before the children are replaced.
			StopCoroutine("CreateCardPrefab");
		}

		isCreatePrefabRun = true;
		StartCoroutine("CreateCardPrefab");
	}

	IEnumerator CreateCardPrefab()
	{
		// With no cards, the panel bounds are still reset so the empty grid scrolls correctly.
		if (CardList.Count == 0)
		{
			isCreatePrefabRun = false;
			StartCoroutine("setDraggablePanelBounds");
			yield break;
		}

		// 端に位置するカードのビジブルタイマーを属性停止させる
		GameObject startObj = makeObjectOne(CardList[0]);
		debug_CheckVisibleSprite checkVisible = startObj.GetComponent<debug_CheckVisibleSprite>();		
		if (checkVisible != null)
		{
			checkVisible.active_flg = false;
		}

		if (CardList.Count > 1)
		{
			GameObject endObj = makeObjectOne(CardList[CardList.Count - 1]);
			checkVisible = endObj.GetComponent<debug_CheckVisibleSprite>();		
			if (checkVisible != null)
			{
				checkVisible.active_flg = false;
			}
		}
		StartCoroutine("setDraggablePanelBounds");


		// Builds only the middle cards, indices 1 to Count-2. With 2 or fewer cards this loop does
		// not run.
		for (int i=1; i<(CardList.Count-1); i++) {
			makeObjectOne (CardList [i]);

			//5件ごとに1フレーム待機する
			if (((i+1) % 5) == 0)
			{
				yield return 0;
			}
		}

		isCreatePrefabRun = false;

		yield break;
	}

	IEnumerator setDraggablePanelBounds()
	{
		yield return new WaitForSeconds(0.1f);

		UIDraggablePanel _draggablePanel = gridPanel.transform.GetComponent<UIDraggablePanel>();
		if (_draggablePanel != null)
		{
			_draggablePanel.ResetPosition();
		}

		UIPanel _panel = gridPanel.transform.GetComponent<UIPanel>();
		if (_panel != null)
		{
			Vector4 clipRange = _panel.clipRange;
			// Resets the horizontal clip offset to 0 after the scroll reset. Subclasses are then
			// notified through OnCreateCardListFinished.
			clipRange.x=0;
			_panel.clipRange = clipRange;
		}

		OnCreateCardListFinished();
	}

	protected virtual void OnCreateCardListFinished()
	{
	}

	//カード1枚毎に作成
	protected GameObject makeObjectOne(CardListInfo card) {
		//カード枚数分のprefabを作成
		GameObject insObj = GameObject.Instantiate(setPrefab) as GameObject;

		setParent_Object(uiGridObj, insObj.transform);

		InitializeObject(card, insObj);

		//位置は始点から一つマス右へ動かす
		insObj.transform.localPosition = getGridPosition(card.myIndex);

		//カードごとのオブジェクトのidを保存
		card.myObject = insObj;

		return insObj;
	}

	//何件目か受け取り、座標を返す
	Vector3 getGridPosition(int index) {

		// Index 7 gives column 7 % 5 = 2, so x = 220. The row is (int)(7 * 0.2) = 1, so y = -120.
		// The z value is always 1.
		int x = ((index % ONE_LINE_CNT) * card_wide);
		int y = (int)((index) * one_height) * card_height;

		return new Vector3(x, y, 1);
	}

	protected virtual void InitializeObject(CardListInfo card, GameObject i_obj)
	{
		i_obj.GetComponent<BromideMakeListItem>().setActive(card, card.myIndex, this.gameObject);
	}

	protected void Update() {

		checkEnd();

		switch (state) {
		case STATE.GET_DATA:
			break;
		case STATE.NORMAL:
			// While in NORMAL, copies the grid's world position into grid_pos_bk whenever it
			// changes.
			if (uiGridObj.position != grid_pos_bk) {
				grid_pos_bk = uiGridObj.transform.position;
			}
			break;
		case STATE.END:
			break;
		}
	}
		
	public virtual void onPushSelectCard(int index, bool selected) {

	}

	public virtual void onPushBackButton() {
			
	}

	protected virtual void filterCardList(List<CARD_FILTER_TYPE>filterTypesList) 
	{
		if (CardList == null) {
			return;
		}

		// Every card starts each pass with isFilter and isFilterElementSoulType true, skill type
		// "all" and category true. The flags are then cleared for matches.
		foreach (CardListInfo card in CardList) {
			card.mycard.isFilter = true;
			card.mycard.isFilterElementSoulType = true;
			card.mycard.isFilterElementSkillType = "all";
			card.mycard.isFilterElementSkillCategory = true;
		}

		bool isClear = false;

		foreach (CARD_FILTER_TYPE filterType in filterTypesList)
		{
			//クリア・なしが選択されている場合クリア処理を優先する
			if (filterType == CARD_FILTER_TYPE.CLEAR || filterType == CARD_FILTER_TYPE.NONE) {
				isClear = true;
			}
		}

		if (!isClear) 
		{
			//ソウルの絞り込み処理
			if (checkFilterTarget(filterTypesList, 1))
			{
				foreach (CARD_FILTER_TYPE filterType in filterTypesList)
				{
					foreach (CardListInfo card in CardList) {
						switch (filterType) {
						case CARD_FILTER_TYPE.SOUL_RED:
							if (card.mycard.attribute == 1) {
								card.mycard.isFilterElementSoulType = false;
							}
							break;
						case CARD_FILTER_TYPE.SOUL_BLUE:
							if (card.mycard.attribute == 2) {
								card.mycard.isFilterElementSoulType = false;
							}
							break;
						case CARD_FILTER_TYPE.SOUL_GREEN:
							if (card.mycard.attribute == 3) {
								card.mycard.isFilterElementSoulType = false;
							}
							break;
						case CARD_FILTER_TYPE.SOUL_YELLOW:
							if (card.mycard.attribute == 4) {
								card.mycard.isFilterElementSoulType = false;
							}
							break;
						case CARD_FILTER_TYPE.SOUL_PURPLE:
							if (card.mycard.attribute == 5) {
								card.mycard.isFilterElementSoulType = false;
							}
							break;
						}
					}
				}
			} 
			else 
			{
				//指定したものがない場合は全てfalseにする
				foreach (CardListInfo card in CardList) {
					card.mycard.isFilterElementSoulType = false;
				}
			}

			//発動条件の絞り込み処理
			if (checkFilterTarget(filterTypesList, 2))
			{
				// Toggles the same way for every card. PASSIVE alone gives "passive", ACTIVE alone
				// gives "active", and both give "all" in either order. This string decides which
				// skill the category checks look at.
				foreach (CARD_FILTER_TYPE filterType in filterTypesList)
				{
					foreach (CardListInfo card in CardList) {
						switch (filterType) {
						case CARD_FILTER_TYPE.SKILL_PASSIVE:
							if (card.mycard.isFilterElementSkillType == "active") {
								card.mycard.isFilterElementSkillType = "all";
							} else {
								card.mycard.isFilterElementSkillType = "passive";
							}
							break;
						case CARD_FILTER_TYPE.SKILL_ACTIVE:
							if (card.mycard.isFilterElementSkillType == "passive") {
								card.mycard.isFilterElementSkillType = "all";
							} else {
								card.mycard.isFilterElementSkillType = "active";
							}
							break;

						}
					}
				}
			} 
			else 
			{
				//指定したものがない場合は全て"all"にする
				foreach (CardListInfo card in CardList) {
					card.mycard.isFilterElementSkillType = "all";
				}
			}

			//効果の絞り込み処理
			if (checkFilterTarget(filterTypesList, 3))
			{
				foreach (CARD_FILTER_TYPE filterType in filterTypesList)
				{
					foreach (CardListInfo card in CardList) {

						switch (filterType) {
						// The leader skill is checked when the type is passive or all, and the
						// normal skill when it is active or all. A selected category 1 to 4 that
						// matches clears isFilterElementSkillCategory.
						case CARD_FILTER_TYPE.SKILL_SOUL_UP:
							if (card.mycard.isFilterElementSkillType == "passive" || card.mycard.isFilterElementSkillType == "all") {
								if (card.mycard.leaderSkill.skillCategory == 1) {
									card.mycard.isFilterElementSkillCategory = false;
								}
							} 
							if (card.mycard.isFilterElementSkillType == "active"  || card.mycard.isFilterElementSkillType == "all") {
								if (card.mycard.normalSkill.skillCategory == 1) {
									card.mycard.isFilterElementSkillCategory = false;
								}
							} 
							break;
						case CARD_FILTER_TYPE.SKILL_SCORE_UP:
							if (card.mycard.isFilterElementSkillType == "passive" || card.mycard.isFilterElementSkillType == "all") {
								if (card.mycard.leaderSkill.skillCategory == 2) {
									card.mycard.isFilterElementSkillCategory = false;
								}
							} 
							if (card.mycard.isFilterElementSkillType == "active" || card.mycard.isFilterElementSkillType == "all") {
								if (card.mycard.normalSkill.skillCategory == 2) {
									card.mycard.isFilterElementSkillCategory = false;
								}
							} 
							break;
						case CARD_FILTER_TYPE.SKILL_BOSS:
							if (card.mycard.isFilterElementSkillType == "passive" || card.mycard.isFilterElementSkillType == "all") {
								if (card.mycard.leaderSkill.skillCategory == 3) {
									card.mycard.isFilterElementSkillCategory = false;
								}
							} 
							if (card.mycard.isFilterElementSkillType == "active" || card.mycard.isFilterElementSkillType == "all") {
								if (card.mycard.normalSkill.skillCategory == 3) {
									card.mycard.isFilterElementSkillCategory = false;
								}
							} 
							break;
						case CARD_FILTER_TYPE.SKILL_OTHER:
							if (card.mycard.isFilterElementSkillType == "passive" || card.mycard.isFilterElementSkillType == "all") {
								if (card.mycard.leaderSkill.skillCategory == 4) {
									card.mycard.isFilterElementSkillCategory = false;
								}
							} 
							if (card.mycard.isFilterElementSkillType == "active" || card.mycard.isFilterElementSkillType == "all") {
								if (card.mycard.normalSkill.skillCategory == 4) {
									card.mycard.isFilterElementSkillCategory = false;
								}
							}
							break;
						}
					}
				}
			} 
			else if(checkFilterTarget(filterTypesList, 2))
			{
				//絞り込み条件の場合、skillCategoryがなしの場合のみ判定するように
				foreach (CardListInfo card in CardList) {
					if (card.mycard.isFilterElementSkillType == "passive" || card.mycard.isFilterElementSkillType == "all") {
						if (card.mycard.leaderSkill.skillCategory != 0) {
							card.mycard.isFilterElementSkillCategory = false;
						}
					}

	 				if (card.mycard.isFilterElementSkillType == "active"  || card.mycard.isFilterElementSkillType == "all") {
						if (card.mycard.normalSkill.skillCategory != 0) {
							card.mycard.isFilterElementSkillCategory = false;
						}
					}
				}
			} 
			else 
			{
				//指定したものがない場合は全てfalseにする
				foreach (CardListInfo card in CardList) {
 					card.mycard.isFilterElementSkillCategory = false;
				}
			}

			foreach (CardListInfo card in CardList) {
				// A cleared flag means a match, or no limit for that group. isFilter ends false
				// only when both the soul flag and the category flag were cleared.
				if ( !(card.mycard.isFilterElementSoulType) && !(card.mycard.isFilterElementSkillCategory)) {
					card.mycard.isFilter = false;
				} else {
					card.mycard.isFilter = true;
				}
			}

			SortCardList(CARD_SORT_TYPE.FILTER);

		} 
		else
		{
			foreach (CardListInfo card in CardList) {
				card.mycard.isFilter = false;
			}

			SortCardList(DefaultSort());
		}

	}

	/// <summary>
	/// Returns true when any entry of filterList equals, as an int, an entry of the CardSort list
	/// chosen by searchFilterCategory: 1 for soul, 2 for skill type, 3 for skill category. An empty
	/// list or any other number returns false.
	/// </summary>
	public bool checkFilterTarget(List<CARD_FILTER_TYPE> filterList,int searchFilterCategory)
	{
		bool isCheck = false;

		if (searchFilterCategory == 1)
		{
			foreach (int type in CardSort.filterSoulTypeList) {
				
				foreach (int filter in filterList)
				{
					if (type == filter)
					{
						isCheck = true;
					}
				}
			}
		}
		else if (searchFilterCategory == 2)
		{
			foreach (int type in CardSort.filterSkillTypeList) {
				
				foreach (int filter in filterList)
				{
					if (type == filter)
					{
						isCheck = true;
					}
				}
			}
		}
		else if (searchFilterCategory == 3)
		{
			foreach (int type in CardSort.filterSkillCategoryList) {
				
				foreach (int filter in filterList)
				{
					if (type == filter)
					{
						isCheck = true;
					}
				}
			}
		}
		return isCheck;
	}

	protected void AddListItem(ItemData in_itemInfo)
	{
		int baseIndex = 0;
		if (CardList != null)
		{
			// Items are placed after the cards. With 12 cards and 3 items, they take indices 12 to
			// 14: row 2 (y -240) and columns 2 to 4 (x 220, 330, 440).
			baseIndex = CardList.Count;
		}
		else
		{
			one_height = 0.2f;
		}
		for (int ii = 0; ii < in_itemInfo.item_count; ++ii)
		{
			GameObject newObj = GameObject.Instantiate(itemPrefab) as GameObject;
			setParent_Object(uiGridObj, newObj.transform);
			ItemIconPush item = newObj.GetComponent<ItemIconPush>();
			item.SetActive(in_itemInfo, OnSelectItem);
			newObj.transform.localPosition = getGridPosition(ii + baseIndex);
		}
	}

	protected virtual void OnSelectItem(ItemData in_ItemData)
	{
	}
		
}
