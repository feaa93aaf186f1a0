/*
 * The room's item list windows (shop and storage): category tabs over a pooled list of rows. A
 * tab push chooses its category and lists again the items its filter lets through (ResetItemList
 * of each window); the window slides out with its menu animation and then does what was asked
 * (callBackAnimationEnd) or shows the room's side menu again.
 */
using System;
using UnityEngine;

public class RoomModalBaseWithTab : RoomModalBase
{
	public const string PREFAB_SHOP_DATA_VIEW = "Prefabs/Room/Modal/Shop/RoomShopItemDataView";
	public const string PREFAB_STORAGE_DATA_VIEW = "Prefabs/Room/Modal/Storage/RoomStorageItemDataView";

	[SerializeField]
	protected Transform parentDataViews;
	[SerializeField]
	protected GameObject contentsItem;
	[SerializeField]
	protected GameObject noListLabel;
	[SerializeField]
	protected RoomModalCategoryTab categoryTab;
	[SerializeField]
	protected PoolPrefabStrageGrid poolStrage;
	[SerializeField]
	protected UIDraggablePanel draggablePanel;
	[SerializeField]
	protected Animator menuAnimator;

	protected RoomContext context;
	protected PoolPrefabHandler poolHandler;

	// what to do once the window has slid out
	protected Action callBackAnimationEnd;

	// the room's side menu comes back when the window closes
	protected bool sideMenuDraw;

	public virtual void SetActive(RoomContext in_context, RoomModalSelecterBase.SELECT_TYPE in_selectType, RoomDefine.CATEGORY_ID in_categoryType)
	{
	}

	public virtual void SetActive(RoomContext in_context, RoomModalSelecterBase.SELECT_TYPE in_selectType, RoomDefine.CATEGORY_ID in_categoryType, int in_shop_id)
	{
	}

	/// <summary>
	/// Sets the window up for the room: its row pool and its tabs; the side menu hides meanwhile.
	/// </summary>
	protected void SetActive(RoomContext in_context, RoomModalSelecterBase.SELECT_TYPE in_selectType)
	{
		context = in_context;
		sideMenuDraw = true;
		poolStrage.Init(InitRoomShopItemDataView, in_selectType == RoomModalSelecterBase.SELECT_TYPE.SHOP ? PREFAB_SHOP_DATA_VIEW : PREFAB_STORAGE_DATA_VIEW);
		poolStrage.SetArea();
		poolHandler = new PoolPrefabHandler(poolStrage, parentDataViews, parentDataViews.parent);
		categoryTab.Init(OnTabBtn, IsDrawItem);
		context.sideMenu.SetActiveForTopMenu(false);
	}

	void Update()
	{
		if (poolHandler != null)
		{
			poolHandler.UpdateActivate();
		}
	}

	public void OnTabBtn(int in_selectIndex)
	{
		categoryTab.SelectCategory(in_selectIndex);
		ResetItemList();
		context.tutorial.OnSelectShopTag(categoryTab, in_selectIndex);
	}

	/// <summary>
	/// Whether the items of a tab with this filter are listed.
	/// </summary>
	protected virtual bool IsDrawItem(RoomDefine.FILTER_INDEX filter_index, bool mainFlag)
	{
		return true;
	}

	/// <summary>
	/// After a new list: the list scrolls back to its start.
	/// </summary>
	protected virtual void ResetItemList()
	{
		draggablePanel.ResetPosition();
	}

	/// <summary>
	/// Fills a row (made by the pool) with its item.
	/// </summary>
	protected virtual void InitRoomShopItemDataView(PoolPrefabContentsInfo info, object data)
	{
	}

	/// <summary>
	/// Hides the window while the room is used (an item being placed) and shows it again.
	/// </summary>
	public void SetVisible(bool in_visible)
	{
		gameObject.SetActive(in_visible);
	}

	/// <summary>
	/// The close button: the window slides out and the side menu comes back.
	/// </summary>
	public void OnCloseWindow()
	{
		callBackAnimationEnd = null;
		sideMenuDraw = true;
		OnClose();
	}

	public override void OnClose()
	{
		if (menuAnimator != null)
		{
			menuAnimator.SetBool("show", false);
		}
		else
		{
			AnimationEnd();
		}
	}

	/// <summary>
	/// The end of the slide-out (an event of the menu animation).
	/// </summary>
	public void AnimationEnd()
	{
		if (callBackAnimationEnd != null)
		{
			callBackAnimationEnd();
		}
		else
		{
			context.sideMenu.SetActiveForTopMenu(sideMenuDraw);
		}
		MyDestroy(gameObject);
	}
}
