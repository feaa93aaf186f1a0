/*
 * The main menu on the first scene's "Anchor". Start runs the boot: the user check (the id kept in
 * PlayerPrefs "USERID"; none for a new user, whom the tutorial makes), the user data (user/getUser,
 * item/getItem) of a known user, the master data when the cache has none, then the version check;
 * when the version check ends ("setVersionEnd") the home panel opens, or the tutorial panel while
 * the tutorial's phases are left (a new user). It also keeps the open modal count, the header's
 * items and the footer's badges, and moves between panels.
 */
using System.Collections.Generic;
using UnityEngine;

public class scene_Controller : common_Controller, ITutorialCallback
{
	public enum ACTIVE_PANEL
	{
		NONE,
		HOME,
		TUTORIAL,
		FRIEND,
		MUMON,
		TOUR,
		TOUR_EVENT,
		EPISODE,
		PRESENT,
		ROOM,
		P_HELP,
		P_UPDATE,
		P_TERMS,
		P_GACHA_EXEC,
		P_BINGO,
	}

	public const string USER_ID_KEY = "USERID";
	public const string PATH_PANELS = "Prefabs/0_Panels/";

	/// <summary>
	/// Modal windows open now; screens open no other pop-up while it is above 0.
	/// </summary>
	public int modalCount;

	public ACTIVE_PANEL activePanel = ACTIVE_PANEL.NONE;
	GameObject panelObject;
	bool isNewUser;

	// Header and footer parts, set on the scene's objects
	public UILabel headerStamina;
	public UILabel headerSoundoll;
	public UILabel headerMedal;
	public GameObject mailBatch;
	public GameObject footerMenuBadge;
	public GameObject friendBadge;
	public GameObject presentBadge;

	void Awake()
	{
		if (ObjectManager.Instance != null) ObjectManager.Instance.sceneCon = this;
	}

	void Start()
	{
		checkUserID();
	}

	void Update()
	{
		tsusinCheck();
	}

	// ---------------------------------------------------------------
	// Boot
	// ---------------------------------------------------------------

	/// <summary>
	/// Uses the user id kept on the device (the tutorial keeps it there when it makes the user);
	/// a new user has none and goes on without user data.
	/// </summary>
	public void checkUserID()
	{
		Messages.DebugLog("boot: user check");
		if (!PlayerPrefs.HasKey("UUID"))
		{
			PlayerPrefs.SetString("UUID", System.Guid.NewGuid().ToString());
			PlayerPrefs.Save();
		}
		UserData.uuid = PlayerPrefs.GetString("UUID");
		long.TryParse(PlayerPrefs.GetString(USER_ID_KEY, "0"), out UserData.id);
		isNewUser = UserData.id == 0;
		if (isNewUser)
		{
			Messages.DebugLog("boot: new user");
			getMasterData();
			return;
		}
		getUserData();
	}

	void getUserData()
	{
		Messages.DebugLog("boot: user data of " + UserData.id);
		ConnectContainer con = new ConnectContainer();
		con.url = serverConfig.home_dir + serverConfig.usr_getDat;
		con.key_value.Add("user_id", UserData.id.ToString());
		con.SuccessedCallBack = setUserData;
		getJson(con);
	}

	void setUserData(object i_json)
	{
		UserData.set_User_Info(i_json as Dictionary<string, object>);
		NewConnectObject<scene_Controller_GetItemList>("00_getItemLiust").getItemList(setItemData);
	}

	void setItemData()
	{
		SetHeaderItems();
		getMasterData();
	}

	void getMasterData()
	{
		if (scene_Controller_MasterDat.IsMasterMissing())
		{
			Messages.DebugLog("boot: master data");
			NewConnectObject<scene_Controller_MasterDat>("00_DatMaster").getMasterData(gameObject, string.Empty);
			return;
		}
		setMasterEnd();
	}

	void setMasterEnd()
	{
		Messages.DebugLog("boot: version check");
		NewConnectObject<scene_Controller_VersionDat>("00_DatVersion").getVersionData(gameObject, true);
	}

	void setVersionEnd()
	{
		Messages.DebugLog("boot: done");
		int step = PlayerPrefs.GetInt(TUTORIAL_KEY, isNewUser ? TUTORIAL_FIRST_STEP : TUTORIAL_END_STEP);
		gameConfig.endTutorialMode = step > TUTORIAL_PHASE_END_STEP;
		tutorialController = gameConfig.endTutorialMode ? null : this;
		if (step < TUTORIAL_PHASE_END_STEP) startTutorial();
		else setPanelMove(ACTIVE_PANEL.HOME);
	}

	/// <summary>
	/// A server-call object (the scene's "00_Dat…" objects) under this one.
	/// </summary>
	T NewConnectObject<T>(string in_name) where T : common_Controller
	{
		GameObject obj = new GameObject(in_name);
		obj.transform.parent = transform;
		return obj.AddComponent<T>();
	}

	// ---------------------------------------------------------------
	// Panels
	// ---------------------------------------------------------------

	/// <summary>
	/// Closes the open panel and opens the given one (prefab Prefabs/0_Panels/Panel_&lt;name&gt;).
	/// </summary>
	public void setPanelMove(ACTIVE_PANEL in_panel)
	{
		Messages.DebugLog("panel: " + in_panel);
		if (panelObject != null) Destroy(panelObject);
		activePanel = in_panel;
		string name = in_panel.ToString();
		panelObject = InstantiateObjects(PATH_PANELS, "Panel_" + name.Substring(0, 1) + name.Substring(1).ToLower(), ObjectManager.Instance.MainAnchor);
		startPanel();
	}

	/// <summary>
	/// Starts the open panel's root screen (the friend panel's menu waits for its buttons, the room
	/// starts itself, the tutorial's starts in openTutorial; the other panels hold no screen of their own).
	/// </summary>
	void startPanel()
	{
		switch (activePanel)
		{
		case ACTIVE_PANEL.MUMON: panelObject.GetComponent<BandController>().setActive(); break;
		case ACTIVE_PANEL.TOUR: panelObject.GetComponent<TourController>().setActive(false); break;
		case ACTIVE_PANEL.TOUR_EVENT: panelObject.GetComponent<TourEventController>().setActive(); break;
		case ACTIVE_PANEL.P_BINGO: panelObject.GetComponent<BingoPanelController>().setActive(); break;
		}
	}

	public void onPushPanelFriend()
	{
		setPanelMove(ACTIVE_PANEL.FRIEND);
	}

	// ---------------------------------------------------------------
	// Header and footer
	// ---------------------------------------------------------------

	public void SetHeaderItems()
	{
		if (headerStamina != null) headerStamina.text = UserData.stamina + "/" + UserData.stamina_max;
		if (headerSoundoll != null) headerSoundoll.text = UserData.soundoll.ToString();
		if (headerMedal != null) headerMedal.text = UserData.medal.ToString();
	}

	/// <summary>
	/// The mail mark shows while unread mail is left.
	/// </summary>
	public void BatchActive()
	{
		if (mailBatch != null) mailBatch.SetActive(UserData.mailBatchCnt > 0);
	}

	public void SetMenuBadge()
	{
		if (footerMenuBadge != null) footerMenuBadge.SetActive(BadgeData.footer_menu);
		if (friendBadge != null) friendBadge.SetActive(BadgeData.friend_new || BadgeData.friend_apply);
		if (presentBadge != null) presentBadge.SetActive(BadgeData.present);
	}

	// ---------------------------------------------------------------
	// Header back button, tour header and backgrounds
	// ---------------------------------------------------------------

	public UILabel headerTitle;
	public GameObject backButton;
	public GameObject footerMenu;
	public GameObject tourHeader;
	public GameObject rotateBG;

	GameObject backButtonTarget;
	string backButtonFunction;

	/// <summary>
	/// A modal window is open.
	/// </summary>
	public bool modalApearing
	{
		get { return modalCount > 0; }
	}

	/// <summary>
	/// Shows the open screen's title; the back button (shown with in_active) calls in_function of
	/// in_target, and in_footer shows the footer menu.
	/// </summary>
	public void setHeader(string in_title, GameObject in_target, string in_function, bool in_active, bool in_footer)
	{
		if (headerTitle != null) headerTitle.text = in_title;
		if (backButton != null) backButton.SetActive(in_active);
		if (footerMenu != null) footerMenu.SetActive(in_footer);
		backButtonTarget = in_active ? in_target : null;
		backButtonFunction = in_function;
	}

	/// <summary>
	/// The header's back button: tells the screen that set it, unless a modal window is open.
	/// </summary>
	public void onPushHeaderBack()
	{
		if (backButtonTarget != null && modalCount <= 0) backButtonTarget.SendMessage(backButtonFunction, SendMessageOptions.DontRequireReceiver);
	}

	public void TourHeader_Appear()
	{
		if (tourHeader != null) tourHeader.SetActive(true);
	}

	public void TourHeader_Hide()
	{
		if (tourHeader != null) tourHeader.SetActive(false);
	}

	public void onPushPanelTourEvent()
	{
		setPanelMove(ACTIVE_PANEL.TOUR_EVENT);
	}

	public void onPushPanelHome()
	{
		setPanelMove(ACTIVE_PANEL.HOME);
	}

	/// <summary>
	/// Shows the turning background behind the band screens and the band select.
	/// </summary>
	public void changeRotateBG()
	{
		if (rotateBG != null) rotateBG.SetActive(true);
	}

	// ---------------------------------------------------------------
	// Event pages' panels, header and footer
	// ---------------------------------------------------------------

	public GameObject header;

	/// <summary>
	/// The episode panel; with in_isEvent it opens on the events' episodes.
	/// </summary>
	public void onPushPanelEpisode(bool in_isEvent)
	{
		SelectStageData.nextDispMenu = in_isEvent ? SelectStageData.DISP_MENU.EPISODE_EVENT : SelectStageData.DISP_MENU.NONE;
		setPanelMove(ACTIVE_PANEL.EPISODE);
	}

	public void onPushPanelPresent()
	{
		setPanelMove(ACTIVE_PANEL.PRESENT);
	}

	/// <summary>
	/// The room panel (in_isFriendRoom: a friend's room; the room panel reads whose).
	/// </summary>
	public void onPushRoom(bool in_isFriendRoom)
	{
		setPanelMove(ACTIVE_PANEL.ROOM);
	}

	public void Header_Hide()
	{
		if (header != null) header.SetActive(false);
	}

	public void Header_Appear()
	{
		if (header != null) header.SetActive(true);
	}

	public void Fooder_Hide()
	{
		if (footerMenu != null) footerMenu.SetActive(false);
	}

	public void Fooder_Appear()
	{
		if (footerMenu != null) footerMenu.SetActive(true);
	}

	// ---------------------------------------------------------------
	// Header and footer around full-screen scenes (gacha reveals)
	// ---------------------------------------------------------------

	/// <summary>
	/// in_anim: the header slides in; here it shows at once.
	/// </summary>
	public void TourHeader_Appear(bool in_anim)
	{
		TourHeader_Appear();
	}

	public void TourHeader_Hide(bool in_anim)
	{
		TourHeader_Hide();
	}

	/// <summary>
	/// The footer's buttons take no touch; with in_backButton the header's back button neither.
	/// </summary>
	public void DisableFooterButtons(bool in_backButton = true)
	{
		SetFooterButtons(false, in_backButton);
	}

	public void ActiveFooterButtons(bool in_backButton = true)
	{
		SetFooterButtons(true, in_backButton);
	}

	void SetFooterButtons(bool in_enabled, bool in_backButton)
	{
		if (footerMenu != null) foreach (Collider c in footerMenu.GetComponentsInChildren<Collider>(true)) c.enabled = in_enabled;
		if (in_backButton && backButton != null) foreach (Collider c in backButton.GetComponentsInChildren<Collider>(true)) c.enabled = in_enabled;
	}

	/// <summary>
	/// The running tutorial, told when a screen's tutorial step ends: this scene while the tutorial
	/// mode lasts (setVersionEnd), null after it.
	/// </summary>
	public ITutorialCallback tutorialController;

	/// <summary>
	/// A screen's tutorial step (the room's) ended: the tutorial goes on from the home panel.
	/// </summary>
	public void EndStep()
	{
		setPanelMove(ACTIVE_PANEL.HOME);
	}

	// the interface's other forms end the step the same way
	void ITutorialCallback.EndStep(bool isSkip) { EndStep(); }
	void ITutorialCallback.EndStep(TutorialConfig.TUTORIAL_STEP endTutorialStep) { EndStep(); }
	void ITutorialCallback.EndStep(System.Action cb) { EndStep(); cb(); }

	// ---------------------------------------------------------------
	// First-run tutorial
	// ---------------------------------------------------------------

	/// <summary>
	/// The tutorial's step, kept on the device by tutrial_Controller: 101 to 301 while its phases
	/// run, 401 once the first deck is made (the first live is left: result_Controller sets 999
	/// after it), 601 after a skip. The tutorial mode lasts until 401 is passed.
	/// </summary>
	public const string TUTORIAL_KEY = "TUTORIAL";
	const int TUTORIAL_FIRST_STEP = 101;
	const int TUTORIAL_PHASE_END_STEP = 401;
	const int TUTORIAL_END_STEP = 999;

	/// <summary>
	/// Gets the scene banners (the tutorial's help images), then opens the tutorial panel and starts
	/// its tutrial_Controller from the step kept.
	/// </summary>
	void startTutorial()
	{
		NewConnectObject<SceneControllerGetSceneBanner>("00_GetSceneBanner").GetSceneBannerData(openTutorial);
	}

	void openTutorial()
	{
		setPanelMove(ACTIVE_PANEL.TUTORIAL);
		panelObject.GetComponent<tutrial_Controller>().setActive();
	}
}
