/*
 * Shared constants of the screens and server calls.
 */
public static class Def
{
	/// <summary>
	/// What checkReTry does when the user gives up: TITLE goes back to the title.
	/// </summary>
	public static class CONNECT_STATE
	{
		public const int TITLE = 1;
	}

	// Server-call objects
	public const string PATH_D_CONNECT_OBJECTS = common_Controller.PATH_CONNECT_OBJECTS;
	public const string PX_D_DAT_TOUR = "00_DatTour";
	/// <summary>
	/// The URL is rebuilt from serverConfig.home_dir plus the call's own path on every read, so it
	/// follows later changes to serverConfig.
	/// </summary>
	public static string URL_GET_TOUR_MASTER { get { return serverConfig.home_dir + serverConfig.tor_getTourMaster; } }

	// New tour: server paths
	public static string URL_TOUR_NEW_GET_SPOT_LIST { get { return serverConfig.home_dir + serverConfig.tourNew_getSpotList; } }
	public static string URL_TOUR_NEW_GET_AREA_LIST { get { return serverConfig.home_dir + serverConfig.tourNew_getAreaList; } }
	public static string URL_TOUR_NEW_GET_STAGE_LIST { get { return serverConfig.home_dir + serverConfig.tourNew_getStageList; } }
	public static string URL_TOUR_NEW_GET_SEARCH_BAND_LIST { get { return serverConfig.home_dir + serverConfig.tourNew_filterBandList; } }
	public static string URL_TOUR_NEW_GET_SEARCH_BAND_AREA_LIST { get { return serverConfig.home_dir + serverConfig.tourNew_filterAreaListByBand; } }

	// New tour: pages
	public const string PATH_NEW_TOUR_SELECT_PREFAB = "Prefabs/NewTour/";
	/// <summary>
	/// Each page name comes from its class's PREFAB_NAME constant, so a renamed prefab needs a
	/// change only in that class.
	/// </summary>
	public const string PX_NEW_TOUR_SELECT_PREFAB_SELECT_SPOT = NewTourSelectSpot.PREFAB_NAME;
	public const string PX_NEW_TOUR_SELECT_PREFAB_SELECT_AREA = NewTourSelectArea.PREFAB_NAME;
	public const string PX_NEW_TOUR_SELECT_PREFAB_SELECT_STAGE = NewTourSelectStage.PREFAB_NAME;
	public const string PX_NEW_TOUR_SELECT_PREFAB_SEARCH_BAND = NewTourSearchBand.PREFAB_NAME;
	public const string PX_NEW_TOUR_SELECT_PREFAB_SEARCH_BAND_AREA = NewTourSearchBandArea.PREFAB_NAME;
	/// <summary>
	/// Like the other PATH_ folders here, this ends in a slash so a prefab name can be appended
	/// directly.
	/// </summary>
	public const string PATH_TOUR_PREFAB = "Prefabs/1_TourItems/new/";
	public const string PX_SUPPORT_SELECT = "13_SupportSelect";
	public const string PX_TOUR_START = "14_TourStart";

	// Old weekend and weekday events
	public const string PX_D_DAT_EVENT = "00_DatEvent";
	public const string PATH_EVENT_ITEMS = "Prefabs/8_EventItems/";
	public const string PX_EVENT_LIST = "80_EventList";
}
