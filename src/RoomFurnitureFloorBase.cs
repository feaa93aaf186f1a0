/*
 * Furniture that stands on the floor grid: its two pictures face one way or the other, it stands
 * at the lowest height its cells allow (on top of other furniture), and while it is moved or
 * placed the cells under it are lit and its menu (cancel, turn, place) follows it.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoomFurnitureFloorBase : RoomFurnitureBase
{
	public override void ChangeImage()
	{
		rendererList[0].enabled = direction == 0;
		rendererList[1].enabled = direction != 0;
	}

	public override void LinkToGrid(bool in_isAttach)
	{
		if (in_isAttach)
		{
			context.gridFloorManager.AttachToFloor(this);
		}
		else
		{
			context.gridFloorManager.DetachToFloor(this);
		}
	}

	protected override void SetHeight()
	{
		cell.y = Mathf.Max(0, context.gridFloorManager.GetProperHeight(this));
	}

	public override void OnUpdateFloorGrid()
	{
		if (isStateWait)
		{
			return;
		}
		int minPlacementHeight = context.gridFloorManager.GetProperHeight(this);
		bool isStay = minPlacementHeight >= 0 && cell.y >= minPlacementHeight && !context.furnitureManager.IsItemPlacementLimit(this);
		if (menu != null)
		{
			menu.SetEnableItem(MENU_INSTALLATION, isStay);
		}
		context.furnitureManager.ngIcon.SetActive(!isStay);
		Color color = context.gridColor.GetProper(this, isStay);
		SetColor(color);
		foreach (RoomGridBase grid in GetGridsFromRect(true))
		{
			grid.SetHighlight(this, color);
		}
	}

	protected override List<RoomContentMenuItem> GetMoveMenuItems()
	{
		ObjectManager.androidBackButtonHandler.SetCallbackFuncButtonPageAndroidOS(OnMoveMenuCancel);
		var items = new List<RoomContentMenuItem>();
		items.Add(new RoomContentMenuItem(MENU_CANCEL, 10, "MenuCancell", OnMoveMenuCancel));
		items.Add(new RoomContentMenuItem(MENU_ROTATE, 15, "MenuRotate", OnRotate));
		items.Add(new RoomContentMenuItem(MENU_INSTALLATION, 20, "MenuInstallation", OnMoveMenuConfirm));
		return items;
	}

	protected override List<RoomContentMenuItem> GetEntryMenuItems()
	{
		ObjectManager.androidBackButtonHandler.SetCallbackFuncButtonPageAndroidOS(OnEntryCancel);
		var items = new List<RoomContentMenuItem>();
		items.Add(new RoomContentMenuItem(MENU_CANCEL, 10, "MenuCancell", OnEntryCancel));
		items.Add(new RoomContentMenuItem(MENU_ROTATE, 15, "MenuRotate", OnRotate));
		items.Add(new RoomContentMenuItem(MENU_INSTALLATION, 20, "MenuInstallation", OnEntryConfirm));
		return items;
	}
}
