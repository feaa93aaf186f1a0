/*
 * What the room scene's parts share: the server calls, the item selecter (shop and storage), the
 * furniture, where windows go, the tutorial and side menu; the shown room (its owner, size, floor
 * and wall grids, how a grid cell is drawn) and the storage count. The room opens on the user's own
 * room; Visit loads another user's room (or the user's own) from Room/getRoomData.
 */
using System;
using UnityEngine;

public class RoomContext : MonoBehaviour
{
	// an item of this many cells on a side, or this high, shows in the large windows
	const int LARGE_ITEM_SIZE = 4;

	public RoomConnect roomConnect;
	public RoomModalSelecterBase selecter;
	public RoomFurnitureManager furnitureManager;
	public Transform modalParent;
	public RoomTutorial tutorial;
	public RoomSideMenu sideMenu;

	/// <summary>
	/// The owner's name plate with the like button, shown in another user's room.
	/// </summary>
	public RoomUsetDataView userDataView;

	public RoomContentChaser contentChaser = new RoomContentChaser();
	public RoomGridColor gridColor = new RoomGridColor();

	/// <summary>
	/// How a floor cell is drawn: its picture's width and the height of its diamond.
	/// </summary>
	public RoomGrid gridUnit;

	/// <summary>
	/// Where furniture pictures are held: the bottom middle.
	/// </summary>
	public RoomPivot pivot = new RoomPivot();

	public RoomSize roomSize;
	public RoomGridFloorManager gridFloorManager { get; private set; }
	public RoomGridWallManager gridWallManager { get; private set; }

	public long ownerUserId { get; private set; }

	/// <summary>
	/// How many items are in the storage (UpDataStorageCountAll).
	/// </summary>
	public int storageCount { get; private set; }

	/// <summary>
	/// Loads the room again (after it was extended), then calls back.
	/// </summary>
	public Action<Action> getExtendRoomData;

	void Awake()
	{
		getExtendRoomData = onLoaded => roomConnect.GetRoomData(ownerUserId, (appdata, status) => SetRoomData(appdata, onLoaded));
	}

	// the room opens on the user's own room, with its tutorial while the user is in the tutorial
	void Start()
	{
		tutorial.Init(this);
		Visit(UserData.id);
		tutorial.SetActive();
	}

	public bool isOwner
	{
		get { return ownerUserId == UserData.id; }
	}

	/// <summary>
	/// The wall grid runs along both back walls: as many cells as the floor is wide and deep.
	/// </summary>
	public int wallWidth
	{
		get { return roomSize.width + roomSize.depth; }
	}

	public bool IsLargeModal(int in_width, int in_height, int in_depth)
	{
		return Mathf.Max(in_width, in_depth) >= LARGE_ITEM_SIZE || in_height >= LARGE_ITEM_SIZE;
	}

	public void UpDataStorageCountAll()
	{
		storageCount = 0;
		foreach (UserRoomItemData item in RoomDataCache.user.item.Values)
		{
			if (!item.isPlaced) storageCount++;
		}
	}

	/// <summary>
	/// Shows the room of in_userId.
	/// </summary>
	public void Visit(long in_userId)
	{
		roomConnect.GetRoomData(in_userId, (appdata, status) => SetRoomData(appdata, null));
	}

	void SetRoomData(AppData in_appdata, Action in_onLoaded)
	{
		RoomDataCache.DeSerializingRoomJson(in_appdata);
		ownerUserId = (long)in_appdata["user_info"]["user_id"];
		roomSize = RoomDataCache.user.GetUserData(ownerUserId).roomSize;
		gridFloorManager = new RoomGridFloorManager(this);
		gridWallManager = new RoomGridWallManager(this);
		furnitureManager.SetFurnitures(this);
		UpDataStorageCountAll();
		if (isOwner)
		{
			userDataView.gameObject.SetActive(false);
		}
		else
		{
			userDataView.Prepare(this);
		}
		if (in_onLoaded != null)
		{
			in_onLoaded();
		}
	}
}
