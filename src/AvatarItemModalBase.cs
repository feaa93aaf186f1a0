/*
 * Base for avatar item list modals that share a category tab bar, a scrolling grid of item cells,
 * left and right scroll arrows, and a closing animation. Subclasses fill the grid through
 * ResetItemList and override the selection, filtering and purchase hooks. This base rebuilds and
 * repositions the grid over two frames and marks selected shop and closet cells. It also totals
 * prices per currency against the player's balances and runs the close sequence, which clears
 * local selections and destroys the modal. Init must be called first, since it stores the context
 * that every other method reads.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// アイテム一覧、カテゴリータブ、スクロールバー、購入コントローラー
/// </summary>
public class AvatarItemModalBase : ModalController
{

    #region VALIABLES

    [SerializeField]
    protected GameObject[] tutorialDisableBtns;

    protected AvatarEditContext context;


    [SerializeField] protected Transform parentDataViews;
    [SerializeField] protected UIScrollBar scrollItemScrollBar;
    [SerializeField] protected GameObject arrow;
    [SerializeField] protected UISprite arrowLeft;
    [SerializeField] protected UISprite arrowRight;
    [SerializeField] protected UIDraggablePanel draggablePanel;
    [SerializeField] protected GameObject contentsItem;

    [SerializeField] protected Animator menuAnimator;

    //カテゴリータブ関係
    [SerializeField] protected AvatarItemCategoryTab categoryTab;

    //アイテム存在しない時のラベル
    [SerializeField] protected GameObject noListLabel;


    protected AvatarItemCategoryTabDataView selectCategoryTab;

    //アニメーション終了時のコールバック
    protected Action callBackAnimationEnd;

	/// <summary>
	/// Decides whether the top side menu is shown after closing when no end callback is set.
	/// </summary>
	protected bool sideMenuDraw;

    //直前にしていたアバター装備パーツ
    protected Dictionary<AvatarDefine.GROUP, AvatarPackerInfo> beforePackerInfoList;

    //プール関係 一番下になるように選ぶ
    [SerializeField] protected PoolPrefabStrageGrid poolStrage;

		/// <summary>
		/// Polled every frame by Update while it is set.
		/// </summary>
		protected PoolPrefabHandler poolHandler;

    private GameObject OKCancelWindow;

    private int selectCategoryTabIndex;

    private AvatarItemCategoryGroup selectCategoryItem;

    private Dictionary<int, AvatarItemCategoryTabDataView> modalCategoryTabList = new Dictionary<int, AvatarItemCategoryTabDataView>();

    #endregion

    /// <summary>
    /// Lets the pool handler run its activation step once per frame whenever one is assigned.
    /// </summary>
    void Update()
    {
		if (poolHandler != null)
		{
			poolHandler.UpdateActivate();
		}
    }
	/// <summary>
    ///ショップモーダルを初期化
	/// </summary>
	/// <param name="in_context"></param>
    protected void Init(AvatarEditContext in_context, int in_shop_id)
    {
        this.Init(in_context);
    }

	protected void Init(AvatarEditContext in_context)
	{
		this.context = in_context;

        if (this.draggablePanel != null)
		{
			// Arrow visibility is recomputed each time the player finishes dragging.
			this.draggablePanel.onDragFinished = CallBackDragFinished;
		}

		// Each Init starts with an empty closet selection, which drops any entries left in the
		// shared context.
		context.selectedClosetItemIdList = new Dictionary<AvatarDefine.GROUP, string>();

        context.tutorial.DisableButton(tutorialDisableBtns);
	}

    /// <summary>
	///　ショップアイテム一覧表示
	/// </summary>
    protected virtual void ResetItemList()
    {
        // The rebuild is split over two frames. MyReposition lays out the grid and rewinds the
        // scrollbar, then MyReposition2 resets the panel position and recomputes the arrows.
        WaitFramePoint(1,MyReposition);
    }

    void MyReposition()
    {
		UIGrid uiGrid = this.parentDataViews.gameObject.GetComponent<UIGrid>();
        this.parentDataViews.gameObject.SetActive(true);
		uiGrid.Reposition();
		// A scroll value of 0 puts the view at its start, which the arrow update then reads as the
		// leftmost position.
		this.scrollItemScrollBar.scrollValue = 0;

        WaitFramePoint(1,MyReposition2);
    }

    void MyReposition2()
    {
        draggablePanel.ResetPosition();

        CallBackDragFinished();
    }


    //描画するアイテムの絞り込み
    protected virtual bool IsDrawItem(AvatarEditDefine.FILTER_INDEX filter_index ,bool mainFlag)
    {
        return true;
    }

    protected virtual void GetBeforePackInfo()
    {
		// Copies the model's dictionary so that later changes to it do not alter the snapshot.
		Dictionary<AvatarDefine.GROUP, AvatarPackerInfo> beforePackerInfoList = context.avatar.modelRoot.GetPackerInfoList();
        this.beforePackerInfoList = new Dictionary<AvatarDefine.GROUP, AvatarPackerInfo>(beforePackerInfoList);
    }



    /// <summary>
    /// 一旦選択したアイテムを全消し
    /// </summary>
    public void ConfirmAvatarInitialize()
	{
        // The reset runs only if the player confirms in the OK/Cancel window.
        this.OKCancelWindow = popOKCancelWindow("選択中のアイテムを全てリセットしますか？", ResetSelectedItems);
	}


    /// <summary>
    /// 選択中のアイテムを全てリセット
    /// </summary>
    void ResetSelectedItems()
	{
        ClearSelectedLocalDatas();
        popOKWindow("リセットしました");
	}


    /// <summary>
    /// ローカルで選んだアイテムデータをクリア
    /// </summary>
    protected virtual void ClearSelectedLocalDatas()
    {
		this.context.ResetAvatarSprite();
    }


    /// <summary>
    /// アバターの性別に合わせているかどうか
    /// </summary>
    /// <param name="in_itemData"></param>
    /// <returns></returns>
    public bool IsGender(UserAvatarItemData in_itemData)
    {

		// The avatar's sex is looked up by the item's user_avatar_id. A MALE or FEMALE item
		// matches only an avatar of the same sex, MIX matches any avatar, and any other gender
		// type returns false.
		AvatarEditDefine.GENDER_TYPE genderType = AvatarEditDataCache.user.avatarInfo [in_itemData.user_avatar_id].sex;

		switch(in_itemData.mstItem.gender_type)
		{
			case AvatarEditDefine.GENDER_TYPE.MALE:
				if(genderType == AvatarEditDefine.GENDER_TYPE.MALE)
				{
					return true;
				}
				break;
			case AvatarEditDefine.GENDER_TYPE.FEMALE:
				if(genderType == AvatarEditDefine.GENDER_TYPE.FEMALE)
				{
					return true;
				}
				break;
			case AvatarEditDefine.GENDER_TYPE.MIX:
					return true;
		}

        return false;
    }


    #region TAB Function


    /// <summary>
    /// アイテムタブ選択時の処理
    /// </summary>
    /// <param name="selectIndex"></param>
    public void OnTabBtn(int selectIndex)
	{

		// The tab is selected, the old cells are destroyed and the rebuild is scheduled before the
		// selection frames are refreshed. A missing shop or closet selection dictionary is created
		// empty instead of being refreshed.
		this.categoryTab.SelectCategory (selectIndex);

		this.KillObj ();

		this.ResetItemList ();

		if (context.selectedAvatarItemData != null) 
		{
			UpdateShopItemSelectedImage ();
		} 
		else 
		{
			context.selectedAvatarItemData = new Dictionary<AvatarDefine.GROUP, AvatarEditItemShopDataBase> ();
		}

		if(context.selectedClosetItemIdList != null)
		{
			UpdateClosetItemSelectedImage();
		}
		else
		{
			context.selectedClosetItemIdList = new Dictionary<AvatarDefine.GROUP, string>();
		}

        // The tutorial is told which tab was chosen only after the selection state is settled.
        context.tutorial.OnSelectShopTag(this.categoryTab, selectIndex);
	}

    /// <summary>
    /// データを一旦クリア
    /// </summary>
    protected void KillObj()
    {
        // Destroys every cell under the grid parent; Unity removes them at the end of the frame,
        // not immediately.
        foreach (Transform child in this.parentDataViews)
        {
            UnityEngine.Object.Destroy(child.gameObject);
        }
    }

    #endregion


    //アバター情報更新（購入ボタン以下を更新するためだけ）
    protected virtual void UpdatePurchaseButtonAndBatch()
    {

    }

    /// <summary>
	///　ショップアイテムが選ばれているなら枠をつける処理
    ///  該当アイテム一覧をスキャンして更新
	/// </summary>
	protected virtual void UpdateShopItemSelectedImage()
    {
		foreach (Transform child in parentDataViews)
		{
			AvatarShopItemDataView dataView = child.gameObject.GetComponent<AvatarShopItemDataView>();
			if (dataView)
			{
				AvatarEditItemShopDataBase localSelectAvatarEditShopItemData = dataView.avatarEditItemData;
				bool isSelectedItem = false;
				if (context.selectedAvatarItemData != null)
				{
					// A cell is framed when its item data is among the selected values of any
					// group.
					isSelectedItem = context.selectedAvatarItemData.Values.Contains(localSelectAvatarEditShopItemData);
				}

				if (isSelectedItem)
				{
					dataView.selectedImg.SetActive(true);
				}
				else
				{
					dataView.selectedImg.SetActive(false);
				}

			}

        }

    }


	/// <summary>
	/// 装備変更
	/// </summary>
	/// <returns>The avatar item data.</returns>
	public virtual AvatarDefine.CHANGE_ITEM_STATUS UpDataSelectedAvatarItemData(AvatarEditItemShopDataBase in_itemData)
	{
		// The base version changes nothing and reports NONE.
		AvatarDefine.CHANGE_ITEM_STATUS change_status = AvatarDefine.CHANGE_ITEM_STATUS.NONE;
   
		return change_status;
	}



    /// <summary>
    /// クローゼットアイテムの枠を更新
    /// </summary>
    protected void UpdateClosetItemSelectedImage()
	{
		foreach (Transform child in parentDataViews)
		{
			AvatarClosetItemDataView dataView = child.gameObject.GetComponent<AvatarClosetItemDataView>();
			if (dataView)
			{
				// Closet selections are stored as item id strings, so the cell's numeric
				// avatar_item_id is converted before the lookup, e.g. 1203 is matched as "1203".
				bool isSelectedItem = context.selectedClosetItemIdList.Values.Contains(dataView.userItem.avatar_item_id.ToString());

				if (isSelectedItem)
				{
					dataView.selectedImg.SetActive(true);
				}
				else
				{
					dataView.selectedImg.SetActive(false);
				}
			}
		}
	}


    #region パーツ予約

    #region 合計パーツ値のセット


    /// <summary>
    /// Running totals, filled by SetTotalItemsPrice and read right after it by isPurchaseCheck.
    /// </summary>
    int totalSoundollPrice;
    int totalMelPrice;


    /// <summary>
    /// 全てのアイテムの合計値を算出
    /// </summary>
    /// <param name="in_purchaseItemDataList"></param>
    private void SetTotalItemsPrice(List<AvatarEditItemShopDataBase> in_purchaseItemDataList)
    {
        // Totals are zeroed first so that repeated checks do not accumulate. Items in other
        // consume categories add to neither total.
        this.totalMelPrice = 0;
        this.totalSoundollPrice = 0;

        foreach (AvatarEditItemShopDataBase editItem in in_purchaseItemDataList)
        {
            int consumeCateId = editItem.consume_category_id;

            if (consumeCateId == (int)ItemConsumptionCategory.PROPERTY.STONE_MEDAL)
            {
                this.totalMelPrice +=GetPresentItemPrice(editItem);
            }
            
            if (consumeCateId == (int)ItemConsumptionCategory.PROPERTY.COIN_SOUNDOLL)
            {
                this.totalSoundollPrice += GetPresentItemPrice(editItem);
            }
        }
    }


    /// <summary>
    /// セールの有無によってアイテムの値段を返却する
    /// </summary>
    /// <param name="avatarEditShopItemData"></param>
    /// <returns></returns>
    private int GetPresentItemPrice(AvatarEditItemShopDataBase avatarEditShopItemData)
    {
        int itemPrice = 0;

        // The sale price replaces the list price only while is_sale is set, e.g. price 500 with
        // sale_price 400 on sale returns 400.
        if (avatarEditShopItemData.is_sale)
        {
            itemPrice = avatarEditShopItemData.sale_price;
        }
        else
        {
            itemPrice = avatarEditShopItemData.price;
        }
        return itemPrice;
    }

    /// <summary>
    /// 所持ポイントが額面に達しているかどうか
    /// </summary>
    /// <param name="in_purchaseAvatarShopItemDataList"></param>
    /// <returns></returns>
    protected AvatarEditDefine.PURCHASE_STATUS isPurchaseCheck(List<AvatarEditItemShopDataBase> in_purchaseAvatarShopItemDataList)
	{
        AvatarEditDefine.PURCHASE_STATUS purchase_status = AvatarEditDefine.PURCHASE_STATUS.NONE;

        int in_soundoll = UserData.soundoll;
        int in_medal = UserData.medal;

        this.SetTotalItemsPrice(in_purchaseAvatarShopItemDataList);

		// Medals are checked before soundolls, so a shortage of both reports NO_STONE. A balance
		// equal to the total counts as enough.
		if (in_medal < totalMelPrice) 
		{
            purchase_status = AvatarEditDefine.PURCHASE_STATUS.NO_STONE;
			return purchase_status;
		}

		if (in_soundoll < totalSoundollPrice) 
		{
            purchase_status = AvatarEditDefine.PURCHASE_STATUS.NO_COIN;
			return purchase_status;
		}

        purchase_status = AvatarEditDefine.PURCHASE_STATUS.PERMIT;

        return purchase_status;
	}



    #endregion

    #endregion



    #region アニメーション・閉じる処理

    /// <summary>
    /// 閉じる
    /// </summary>
    public void OnCloseWindow()
    {
        // Setting the end callback makes AnimationEnd run OnCloseCallBackAnimationEnd instead of
        // applying sideMenuDraw.
        this.callBackAnimationEnd = OnCloseCallBackAnimationEnd;

        this.OnClose();
    }

    /// <summary>
    /// 閉じるのアニメーション再生後のコールバック
    /// </summary>
    public void OnCloseCallBackAnimationEnd()
    {
        // 編集モードメニュー表示
        this.context.sideMenu.SetActiveForTopMenu(true);

        context.ResetAvatarSprite();

    }


    /// <summary>
    /// 閉じるアニメーション処理
    /// </summary>
	protected virtual void OnClose()
	{

        if (this.menuAnimator != null)
        {
            // With an animator, closing only clears "show"; without one, AnimationEnd runs at
            // once.
            this.menuAnimator.SetBool("show", false);
        }
        else
        {
            AnimationEnd();
        }

    }

    /// <summary>
    /// 閉じるアニメーション終了後に実行される処理
    /// </summary>
    public virtual void AnimationEnd()
    {
        // Local selections are cleared before the menu callback runs, and the modal object is
        // destroyed last.
        ClearSelectedLocalDatas();

        if (this.callBackAnimationEnd != null)
        {
            this.callBackAnimationEnd();
        }
        else
        {
            // 編集モードメニュー表示
            this.context.sideMenu.SetActiveForTopMenu(this.sideMenuDraw);
        }

        MyDestroy(gameObject);
    }


    #endregion



    #region 左右ボタンの表示切替


    /// <summary>
	/// ドラッグ終了時の処理
	/// </summary>
	private void CallBackDragFinished()
	{

		// Arrows apply only to horizontal scrolling. A scroll value of 0 hides the left arrow and
		// 1 hides the right one. When both are hidden, the whole arrow group is turned off.
		if (this.draggablePanel.shouldMoveHorizontally)
		{
			if (this.scrollItemScrollBar.scrollValue == 0)
			{
				this.arrowLeft.enabled = false;
			}
			else
			{
				this.arrowLeft.enabled = true;
			}

			if (this.scrollItemScrollBar.scrollValue == 1)
			{
				this.arrowRight.enabled = false;
			}
			else
			{
				this.arrowRight.enabled = true;
			}

			if (this.arrowLeft.enabled == false && this.arrowRight.enabled == false)
			{
				this.arrow.SetActive(false);
			}
			else
			{
				this.arrow.SetActive(true);
			}
		}
		else
		{
			this.arrow.SetActive(false);
		}
	}

	#endregion
}
