using System.Collections.Generic;

/// <summary>
/// An event of the event master (m_event).
/// </summary>
public class EventInfo
{
	public int event_id;

	/// <summary>
	/// Reads one row of the event master as shown in the archive.
	/// </summary>
	public void SetEventArchiveInfoOne(Dictionary<string, object> in_data)
	{
		event_id = Utility.changeIntItem(in_data, "event_id");
	}

	// ---------------------------------------------------------------
	// A release event as its top page reads it (EventManager/topOpen)
	// ---------------------------------------------------------------

	public string event_name = string.Empty;
	public string start_date = string.Empty;
	public string close_date = string.Empty;
	public string top_img_url = string.Empty;

	/// <summary>
	/// Added to the names of the pages the event has its own look of (its Halloween stage select …).
	/// </summary>
	public string key_text = string.Empty;

	/// <summary>
	/// The event's types in their order, and each type by its id.
	/// </summary>
	public List<int> event_type_ids = new List<int>();
	public Dictionary<int, EventTypeInfo> event_types = new Dictionary<int, EventTypeInfo>();

	/// <summary>
	/// The event's gachas by id, and the one its pages show.
	/// </summary>
	public Dictionary<int, EventGachaData> eventGachaData = new Dictionary<int, EventGachaData>();
	public int event_gacha_id;

	/// <summary>
	/// The event items the user holds, by item id.
	/// </summary>
	public Dictionary<int, UserItemInfo> userItemInfoList = new Dictionary<int, UserItemInfo>();

	/// <summary>
	/// The boosters bought for the next play, by shop item id (sent with the play and then cleared).
	/// </summary>
	public Dictionary<int, EventBoosterShopInfo> boosterSelectList = new Dictionary<int, EventBoosterShopInfo>();

	/// <summary>
	/// The boss of the boss appear type (or of the season type) has appeared, and its enemy id.
	/// </summary>
	public bool bossAppearFlg;
	public int appearBossID;

	/// <summary>
	/// Reads "event", "event_type_list", "event_gacha_list" and "user_item_list"; with
	/// in_isUpdate the types read before take the user's new values.
	/// </summary>
	public void SetTopOpenData(Dictionary<string, object> in_data, bool in_isUpdate)
	{
		Dictionary<string, object> ev;
		if (Utility.CheckAndGetDictinaryData(in_data, "event", out ev))
		{
			event_id = Utility.changeIntItem(ev, "event_id");
			event_name = Utility.changeStringItem(ev, "event_name");
			start_date = Utility.changeStringItem(ev, "start_date");
			close_date = Utility.changeStringItem(ev, "close_date");
			top_img_url = Utility.changeStringItem(ev, "top_img_url");
			key_text = Utility.changeStringItem(ev, "key_text");
			event_gacha_id = Utility.changeIntItem(ev, "event_gacha_id");
			readEvents[event_id] = this;
		}
		List<object> list;
		if (Utility.CheckAndGetListData(in_data, "event_type_list", out list))
		{
			foreach (Dictionary<string, object> type in list)
			{
				int typeId = Utility.changeIntItem(type, "event_type");
				if (in_isUpdate && event_types.ContainsKey(typeId))
				{
					event_types[typeId].SetInfo(type, true);
					continue;
				}
				event_types[typeId] = new EventTypeInfo(type);
				if (!event_type_ids.Contains(typeId)) event_type_ids.Add(typeId);
			}
		}
		if (Utility.CheckAndGetListData(in_data, "event_gacha_list", out list))
		{
			foreach (Dictionary<string, object> gacha in list)
			{
				EventGachaData gachaData = new EventGachaData(gacha);
				eventGachaData[gachaData.event_gacha_id] = gachaData;
			}
		}
		if (Utility.CheckAndGetListData(in_data, "user_item_list", out list))
		{
			foreach (Dictionary<string, object> item in list)
			{
				UserItemInfo itemInfo = new UserItemInfo(item);
				userItemInfoList[itemInfo.item_id] = itemInfo;
			}
		}
		SetBoosterShopList(in_data);
		if (event_types.ContainsKey((int)EventTypeInfo.EVENT_TYPE.BOSS_APPEAR))
		{
			Event03_UserInfo boss = event_types[(int)EventTypeInfo.EVENT_TYPE.BOSS_APPEAR].userEventInfo as Event03_UserInfo;
			bossAppearFlg = boss.bossAppearFlg;
			appearBossID = boss.bossInfo.id;
		}
		if (event_types.ContainsKey((int)EventTypeInfo.EVENT_TYPE.SEASON_BOSS))
		{
			Event07_UserInfo seasonBoss = event_types[(int)EventTypeInfo.EVENT_TYPE.SEASON_BOSS].userEventInfo as Event07_UserInfo;
			bossAppearFlg = seasonBoss.bossAppearFlg;
			appearBossID = seasonBoss.bossInfo.id;
		}
	}

	/// <summary>
	/// The folder of the event's pictures.
	/// </summary>
	public string GetFilePath()
	{
		return EventBannerInfo.GetFilePath(event_id);
	}

	/// <summary>
	/// The event has closed (server time).
	/// </summary>
	public bool IsEventClose()
	{
		return IsClosed(close_date);
	}

	/// <summary>
	/// The event, or its type in_eventType, has closed.
	/// </summary>
	public bool IsEventClose(EventTypeInfo.EVENT_TYPE in_eventType)
	{
		return IsEventClose() || (event_types.ContainsKey((int)in_eventType) && IsClosed(event_types[(int)in_eventType].close_date));
	}

	static bool IsClosed(string in_date)
	{
		System.DateTime close;
		return System.DateTime.TryParse(in_date, out close) && System.DateTime.Now.Add(UserData.seaver_date_diff) >= close;
	}

	/// <summary>
	/// The time left: "あとN日", or hours, or minutes in the last hour.
	/// </summary>
	public string GetTimeLimitText()
	{
		System.DateTime close;
		System.DateTime.TryParse(close_date, out close);
		System.TimeSpan left = Utility.GetTimeLimit(close);
		if (left.Days > 0) return "あと" + left.Days + "日";
		if (left.Hours > 0) return "あと" + left.Hours + "時間";
		return "あと" + left.Minutes + "分";
	}

	/// <summary>
	/// A type of the Halloween look: the boss appear type (its boss is a ghost).
	/// </summary>
	public static bool IsHalloween(int in_eventTypeId)
	{
		return in_eventTypeId == (int)EventTypeInfo.EVENT_TYPE.BOSS_APPEAR;
	}

	public string GetEventTypeKeyText()
	{
		return key_text;
	}

	// ---------------------------------------------------------------
	// Release events 06-08
	// ---------------------------------------------------------------

	/// <summary>
	/// The release events read (EventManager/topOpen), by id: the floor event's slider asks by the
	/// event's id for its look.
	/// </summary>
	static readonly Dictionary<int, EventInfo> readEvents = new Dictionary<int, EventInfo>();

	public EventInfo()
	{
	}

	/// <summary>
	/// The event as an event type's own data gives it ("event_info" of EventType08/getEventData).
	/// </summary>
	public EventInfo(Dictionary<string, object> in_data)
	{
		event_id = Utility.changeIntItem(in_data, "event_id");
		event_name = Utility.changeStringItem(in_data, "event_name");
		close_date = Utility.changeStringItem(in_data, "close_date");
	}

	/// <summary>
	/// The event read with in_eventId has a floor type in a Christmas mode (Event06_PageController.MODE_CHRISTMAS_01/02).
	/// </summary>
	public static bool IsChristmas(int in_eventId)
	{
		EventInfo info;
		if (!readEvents.TryGetValue(in_eventId, out info)) return false;
		foreach (EventTypeInfo type in info.event_types.Values)
		{
			if (type.event_mode_id == Event06_PageController.MODE_CHRISTMAS_01 || type.event_mode_id == Event06_PageController.MODE_CHRISTMAS_02) return true;
		}
		return false;
	}

	/// <summary>
	/// The key text of the event read with in_eventId (empty when it has not been read).
	/// </summary>
	public static string GetEventTypeKeyText(int in_eventId)
	{
		EventInfo info;
		return readEvents.TryGetValue(in_eventId, out info) ? info.key_text : string.Empty;
	}

	// ---------------------------------------------------------------
	// The booster shop before a play, and reading the pages' data again
	// ---------------------------------------------------------------

	/// <summary>
	/// The boosters on sale, by shop item id ("event_booster_item": each its "shop_data").
	/// </summary>
	public Dictionary<int, EventBoosterShopInfo> boosterShopList = new Dictionary<int, EventBoosterShopInfo>();

	/// <summary>
	/// How the booster shop opens for the next play (an extra area's shop).
	/// </summary>
	public ReleaseEventBoosterSelect.ShopOption boosterShopOption;

	void SetBoosterShopList(Dictionary<string, object> in_data)
	{
		Dictionary<string, object> boosters;
		if (!Utility.CheckAndGetDictinaryData(in_data, "event_booster_item", out boosters)) return;
		boosterShopList.Clear();
		foreach (KeyValuePair<string, object> booster in boosters)
		{
			Dictionary<string, object> shopData;
			if (!Utility.CheckAndGetDictinaryData(booster.Value as Dictionary<string, object>, "shop_data", out shopData)) continue;
			EventBoosterShopInfo shop = new EventBoosterShopInfo();
			shop.SetShopData(shopData);
			boosterShopList[shop.shop_item_id] = shop;
		}
	}

	/// <summary>
	/// The booster shop opens before a play of the type in_eventType: boosters are on sale for it.
	/// </summary>
	public bool IsDisplayBoosterShop(EventTypeInfo.EVENT_TYPE in_eventType)
	{
		foreach (EventBoosterShopInfo shop in boosterShopList.Values)
		{
			if (shop.event_type == (int)in_eventType) return true;
		}
		return false;
	}

	/// <summary>
	/// A booster of the kind in_type is chosen for the next play.
	/// </summary>
	public bool IsUseBooster(EventBoosterInfo.BoosterType in_type)
	{
		foreach (EventBoosterShopInfo shop in boosterSelectList.Values)
		{
			if (shop.booster_type == in_type) return true;
		}
		return false;
	}

	/// <summary>
	/// The areas and stages read are forgotten: the pages read them again when they open.
	/// </summary>
	public void ClearGetEventState()
	{
		foreach (EventTypeInfo type in event_types.Values)
		{
			type.isGetAreaData = false;
		}
	}

	/// <summary>
	/// The boosters the user holds (by shop item id), as a play's result sent them.
	/// </summary>
	public Dictionary<int, EventBoosterUserInfo> boosterUserList = new Dictionary<int, EventBoosterUserInfo>();

	/// <summary>
	/// The event has the Halloween look (it has the boss appear type).
	/// </summary>
	public bool IsHalloween()
	{
		return event_types.ContainsKey((int)EventTypeInfo.EVENT_TYPE.BOSS_APPEAR);
	}
}
