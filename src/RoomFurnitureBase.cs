/*
 * A piece of furniture of the room: the owned item it shows, its pictures (one per way it faces)
 * and their colliders for touches. It waits in place, is moved (with the furniture standing on it,
 * its relation tree) or is being placed (entry): then a menu beside it cancels or places it, the
 * cells under it are lit, and it is coloured by whether it may stand there.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RoomFurnitureBase : RoomContentBase
{
	// the ids of the menu buttons
	protected const int MENU_CANCEL = 4;
	protected const int MENU_ROTATE = 5;
	protected const int MENU_INSTALLATION = 6;

	enum STATE
	{
		WAIT,
		MOVE,
		ENTRY,
	}

	[SerializeField]
	protected List<SpriteRenderer> rendererList = new List<SpriteRenderer>();

	protected List<RoomFurnitureInputModule> inputModuleList = new List<RoomFurnitureInputModule>();
	protected List<Collider2D> colliderList = new List<Collider2D>();
	protected List<RoomGridBase> tempGridList = new List<RoomGridBase>();
	protected RoomContentMenu menu;
	protected bool isPrepared;
	protected bool isStartedRelation;

	public UserRoomItemData itemData { get; private set; }

	/// <summary>
	/// Where it stands from the root of the relation tree it moves with.
	/// </summary>
	public RoomAxis relation;

	/// <summary>
	/// The way it faced when its move began.
	/// </summary>
	public int beforeDirection { get; private set; }

	public RoomFurnitureRelationNode relationTree { get; protected set; }

	/// <summary>
	/// It moves with the furniture it stands on.
	/// </summary>
	public bool isRelationTarget;

	private STATE state;
	private RoomAxis beforeCell;
	private Action<bool> callbackEntry;

	public override RoomDefine.CONTENT_TYPE contentType
	{
		get { return itemData.mstItem.content_type; }
	}

	public override RoomDefine.RIDE_TYPE rideType
	{
		get { return itemData.mstItem.ride_type; }
	}

	/// <summary>
	/// Furniture standing on it moves with it.
	/// </summary>
	public virtual bool isEnabledRelation
	{
		get { return true; }
	}

	public bool isStateWait
	{
		get { return state == STATE.WAIT; }
	}

	public bool isMoving
	{
		get { return state == STATE.MOVE; }
	}

	public bool isStateEntry
	{
		get { return state == STATE.ENTRY; }
	}

	/// <summary>
	/// Shows in_itemData: its size, its place and the way it faces.
	/// </summary>
	public void SetItemData(UserRoomItemData in_itemData)
	{
		itemData = in_itemData;
		cell.x = itemData.x;
		cell.z = itemData.z;
		direction = itemData.direction;
		beforeDirection = direction;
		size.width = itemData.mstItem.width;
		size.depth = itemData.mstItem.depth;
		size.height = itemData.mstItem.height;
		SetGameObjectName();
	}

	/// <summary>
	/// Makes the pictures and colliders (the item's asset bundle is loaded).
	/// </summary>
	public virtual void Create()
	{
	}

	public virtual void SetGameObjectName()
	{
	}

	/// <summary>
	/// Puts it on (or takes it off) the cells under it.
	/// </summary>
	public virtual void LinkToGrid(bool in_isAttach)
	{
	}

	/// <summary>
	/// The picture of the way it faces.
	/// </summary>
	public virtual void ChangeImage()
	{
	}

	/// <summary>
	/// Puts the picture where its cells are drawn.
	/// </summary>
	public virtual void PlacementImage()
	{
	}

	protected virtual void SetHeight()
	{
	}

	protected virtual void CreateRelation()
	{
	}

	/// <summary>
	/// The cells under it (the drawn rectangle or the placed one) in tempGridList.
	/// </summary>
	public virtual List<RoomGridBase> GetGridsFromRect(bool in_isForDrawing)
	{
		tempGridList.Clear();
		foreach (RoomGridFloor grid in context.gridFloorManager.DeploymentToFloor(in_isForDrawing ? drawRect : rect))
		{
			tempGridList.Add(grid);
		}
		return tempGridList;
	}

	public virtual void OnUpdateFloorGrid()
	{
	}

	public virtual void OnUpdateWallGrid()
	{
	}

	protected virtual List<RoomContentMenuItem> GetMoveMenuItems()
	{
		return new List<RoomContentMenuItem>();
	}

	protected virtual List<RoomContentMenuItem> GetEntryMenuItems()
	{
		return new List<RoomContentMenuItem>();
	}

	/// <summary>
	/// Once every picture has its collider, it takes touches and gets its place in the drawing order.
	/// </summary>
	protected IEnumerator Prepared()
	{
		while (colliderList.Count < rendererList.Count)
		{
			yield return null;
		}
		SetRaycastTarget(true);
		context.furnitureManager.UpdateDrawOrder();
	}

	/// <summary>
	/// The touches of its pictures go to in_listener (itself, or its group).
	/// </summary>
	protected void SetInputListener(RoomContentBase in_listener)
	{
		foreach (RoomFurnitureInputModule input in inputModuleList)
		{
			input.SetListener(in_listener);
		}
	}

	/// <summary>
	/// The rectangle leaves the floor.
	/// </summary>
	protected bool IsGridOutRange(RoomRect in_rect)
	{
		return in_rect.left < 0 || in_rect.bottom < 0 || in_rect.right >= context.roomSize.width || in_rect.top >= context.roomSize.depth;
	}

	protected void SetDirection(int in_direction)
	{
		direction = in_direction;
	}

	public virtual void SetRaycastTarget(bool in_isEnable)
	{
		foreach (Collider2D collider in colliderList)
		{
			collider.enabled = in_isEnable;
		}
	}

	protected void SetColor(Color in_color)
	{
		foreach (SpriteRenderer renderer in rendererList)
		{
			renderer.color = in_color;
		}
	}

	public override void SetDrawOrder(int in_baseOrder)
	{
		base.SetDrawOrder(in_baseOrder);
		foreach (SpriteRenderer renderer in rendererList)
		{
			renderer.sortingOrder = in_baseOrder;
		}
	}

	/// <summary>
	/// Follows in_root, the root of the relation tree it stands in.
	/// </summary>
	public void OnRelationAlignment(RoomContentBase in_root)
	{
		cell.x = in_root.cell.x + relation.x;
		cell.z = in_root.cell.z + relation.z;
		cell.y = in_root.cell.y + relation.y;
		UpdateRect();
		PlacementImage();
	}

	/// <summary>
	/// Being placed: off the grid until placed; in_callback is told whether it was placed.
	/// </summary>
	public void StartEntry(Action<bool> in_callback)
	{
		callbackEntry = in_callback;
		state = STATE.ENTRY;
		LinkToGrid(false);
		OpenMenu(GetEntryMenuItems());
		context.contentChaser.SetTarget(this);
		context.gridFloorManager.Commit();
	}

	protected void OnEntryConfirm()
	{
		LinkToGrid(true);
		EndMenu();
		callbackEntry(true);
	}

	protected void OnEntryCancel()
	{
		EndMenu();
		callbackEntry(false);
	}

	/// <summary>
	/// A touch on it in the owner's room: it moves, with what stands on it.
	/// </summary>
	public void StartMove()
	{
		if (!isStateWait || !context.isOwner)
		{
			return;
		}
		beforeCell = cell;
		beforeDirection = direction;
		LinkToGrid(false);
		state = STATE.MOVE;
		CreateRelation();
		if (relationTree != null)
		{
			relationTree.PostOrder(item => item.LinkToGrid(false));
		}
		OpenMenu(GetMoveMenuItems());
		context.contentChaser.SetTarget(this);
		context.gridFloorManager.Commit();
	}

	protected void OnMoveMenuConfirm()
	{
		context.roomConnect.PutItem(itemData.user_room_item_id, cell.x, cell.z, direction, (appdata, status) =>
		{
			itemData.SetPlacement(cell.x, cell.z, direction);
			EndMove();
		});
	}

	protected void OnMoveMenuCancel()
	{
		cell = beforeCell;
		SetDirection(beforeDirection);
		Alignment(context.gridFloorManager.GetGrid(cell.z, cell.x));
		EndMove();
	}

	/// <summary>
	/// Turns it the other way where it stands.
	/// </summary>
	protected void OnRotate()
	{
		SetDirection(direction == 0 ? 1 : 0);
		Alignment(activeGrid);
	}

	void EndMove()
	{
		LinkToGrid(true);
		if (relationTree != null)
		{
			relationTree.PostOrder(item =>
			{
				item.LinkToGrid(true);
				item.isRelationTarget = false;
			});
		}
		relationTree = null;
		isStartedRelation = false;
		size.height = itemData.mstItem.height;
		EndMenu();
		context.furnitureManager.UpdateDrawOrder();
	}

	void OpenMenu(List<RoomContentMenuItem> in_items)
	{
		menu = new RoomContentMenu(in_items);
		context.contentChaser.SetMenu(menu);
	}

	void EndMenu()
	{
		state = STATE.WAIT;
		menu = null;
		context.contentChaser.SetMenu(null);
		context.contentChaser.SetTarget(null);
		context.furnitureManager.ngIcon.SetActive(false);
		SetColor(Color.white);
		ObjectManager.androidBackButtonHandler.SetCallbackFuncButtonPageAndroidOS(null);
	}
}
