/*
 * Drives the tour flow through area selection, quest selection, support selection and tour start,
 * keeping one panel in activeObject and one map in activeMapObject. A setActive overload starts
 * it: CommonSetActive checks owned cards, CheckCardEnd loads tour data if the shared tour list is
 * empty, and SetArea sorts the areas before either opening the area list or resuming at the quest,
 * support or start panel. Each forward step swaps panels through SetNext, and each back press goes
 * through OnPushBackButton and SetBack, with state recording which panel is showing. Choosing an
 * area waits for the map zoom tween to finish before EndAreaDecideMove opens the quest panel.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class TourController : RootController {
	//-------------------------CONST START----------------------------
	//エリアタイプ
	private const int NORMAL_AREA = 1;
	private const int EVENT_AREA  = 2;
    /// <summary>
    /// マップ表示プレハブ
    /// </summary>
    private const string NORMAL_MAP_PREFAB = "NormalAreaMap";
    private const string EVENT_MAP_PREFAB = "EventAreaMap";

    /// <summary>
    /// 表示されるパネルのプレハブ
    /// </summary>
	private const string NORMAL_AREA_PREFAB  = "11_1_NormalAreaSelect";
	private const string EVENT_AREA_PREFAB   = "11_2_EventAreaSelect";
    private const string QUEST_SELECT_PREFAB = "12_QuestSelect";
    private const string SUPPORT_SELECT_PREFAB = "13_SupportSelect";
    private const string TOUR_START_PREFAB = "14_TourStart";

    //-------------------------CONST END----------------------------

    enum TOUR_STATE{
		NORMAL_AREA_SELECT,//通常エリア選択
		EVENT_AREA_SELECT, //イベントエリア選択
		QUEST_SELECT,      //クエスト選択
		SUPPORT_SELECT,    //サポート選択
		TOUR_START         //ツアー開始
	}
	/// <summary>
	/// Records which panel is on screen; OnPushBackButton switches on it to pick the previous
	/// panel, so each Create/Select step sets it before swapping panels.
	/// </summary>
	private TOUR_STATE state;

    //現在アクティブになっているゲームオブジェクト
	private GameObject activeObject;

	//ツアート呼ばれたときにどっち呼ばれたか
	private bool startEventArea;
	//エリア選択した時にどっちを表示するか(startEventAreaを更新して良い場合のみ使用可)
	public bool isEventArea;
	//選択したエリアの情報
	private AreaInfo myArea;
    //選択したステージの情報
    private StageInfoBase myStage;
    //ツアーに選択したサポート
    private SupportInfo mySupport;
	/// <summary>
	/// CheckCardEnd uses it to fetch tour data when the shared tour list is still empty, so it must
	/// be assigned before activation.
	/// </summary>
	public Scene_Controller_GetTour getTour;


    //選択したエリアの地図情報
    private GameObject activeMapObject;
    /// <summary>
    /// CheckAndSetMapObject creates each map once and afterwards only shows or hides it;
    /// activeMapObject points to whichever one is visible.
    /// </summary>
    private GameObject normalAreaMapObject;
    private GameObject eventAreaMapObject;

    /// <summary>
    /// Refers to the data manager's tour list, keyed by area ID; SetArea reads it again on each
    /// activation.
    /// </summary>
    Dictionary<int, AreaInfo> tourDict;

    /// <summary>
    /// Both lists hold areas sorted by descending id and are recreated empty by CommonSetActive on
    /// every activation.
    /// </summary>
    List<KeyValuePair<int, AreaInfo>> normalAreaList;
    List<KeyValuePair<int, AreaInfo>> eventAreaList;

    /// <summary>
    /// Area ID to resume at when startAreaSelect is false; SelectArea also updates it after a
    /// choice.
    /// </summary>
    int selectAreaID;
    /// <summary>
    /// True opens the area list; the setActive overloads that take area_id set it false so SetArea
    /// resumes at a later panel instead.
    /// </summary>
    bool startAreaSelect = true;

    /// <summary>
    /// Reads fixed character positions, so end_date must hold year, month, day, hour, minute and
    /// second as digits at 0-3, 5-6, 8-9, 11-12, 14-15 and 17-18, with any single separators
    /// between them. A shorter string makes Substring throw, and non-digits make int.Parse throw.
    /// </summary>
    public DateTime GetEndTime(string end_date){
        DateTime endTime = new DateTime(
               int.Parse(end_date.Substring(0,4)), //年(yyyy)
               int.Parse(end_date.Substring(5,2)), //月(MM)
               int.Parse(end_date.Substring(8,2)), //日(dd)
               int.Parse(end_date.Substring(11,2)),//時(HH)
               int.Parse(end_date.Substring(14,2)),//分(mm)
               int.Parse(end_date.Substring(17,2)) //秒(ss)
        );
        return endTime;
    }

	//モーダル/ポップアップOK選択時の挙動
	public override void recvOK_Message(){
        // OK on a modal reopens the tour event panel through the scene controller.
        ObjectManager.Instance.sceneCon.onPushPanelTourEvent();
	}

    public void setActive(bool startEventArea){
        // Starts the flow from the area list.
        startAreaSelect = true;
        CommonSetActive(startEventArea);
    }

    public void setActive(bool startEventArea, int area_id)
    {
        // Resumes at quest selection for area_id; clearing stage and support makes SetArea fall
        // through to CreateQuest.
        startAreaSelect = false;
        selectAreaID = area_id;
        myStage = null;
        mySupport = null;
        CommonSetActive(startEventArea);
    }

    public void setActive(bool startEventArea, int area_id, StageInfoBase stage, SupportInfo support)
    {
        // Resumes further along: with both stage and support, SetArea goes straight to the tour
        // start panel, and with only a stage it goes to support selection.
        startAreaSelect = false;
        selectAreaID = area_id;
        myStage = stage;
        mySupport = support;
        CommonSetActive(startEventArea);
    }

	/// <summary>
	/// Shared setup for the three setActive overloads. Everything after the card check runs later
	/// through CheckCardEnd, so no panel exists yet when this returns.
	/// </summary>
	private void CommonSetActive(bool startEventArea){
		//ヘッダー・フッターの表示
		callBackButton(this.header_title, "OnPushBackButton", false, true);

        this.startEventArea = startEventArea;
		// Activation begins on the normal area side; ChangeAreaType can set this afterwards.
		isEventArea = false;

        //通常エリア選択、もしくはイベントエリア選択モード
        normalAreaList = new List<KeyValuePair<int, AreaInfo>>();
        eventAreaList = new List<KeyValuePair<int, AreaInfo>>();
        //トップ画面からカードをスキップして来たときはいまから通信してカードを取る。

        GameObject obj_check = new GameObject("CheckObj");        
        // The checker object is parented under this controller, so it lives in this panel's
        // hierarchy.
        setParent_Object(this.transform, obj_check.transform);        
        GetCardHaving getCard = obj_check.AddComponent<GetCardHaving>();
        // CheckCardEnd runs once the owned-card check reports back.
        getCard.CheckCardHaving(CheckCardEnd);
	}

    void CheckCardEnd()
    {
        // An empty tour list means tour data has not been loaded, so it is fetched first and
        // SetArea runs as the callback; otherwise the cached list is used.
        if (ObjectManager.Instance.dataManager.tourDat.tourList.Count == 0)
        {
            getTour.getTourData(SetArea);
        }
        else
        {
            SetArea();
        }
    }

    public void ChangeAreaType(bool isEventArea){
        this.isEventArea = isEventArea;
        // Stores which side to show and moves to the tour event panel; CheckAndSetMapObject and
        // OnPushBackButton read isEventArea later.
        ObjectManager.Instance.sceneCon.setPanelMove(scene_Controller.ACTIVE_PANEL.TOUR_EVENT);
    }

    void SetArea()
    {
        tourDict = new Dictionary<int, AreaInfo>();
        // This is the data manager's own dictionary; the sort below works on a separate list built
        // from it.
        tourDict = ObjectManager.Instance.dataManager.tourDat.tourList;

        List<KeyValuePair<int, AreaInfo>> sortList = new List<KeyValuePair<int, AreaInfo>>(tourDict);
        // Orders by descending area id (see CompareKeyValuePairArea), which the branch numbering
        // depends on.
        sortList.Sort(CompareKeyValuePairArea);
        foreach (KeyValuePair<int, AreaInfo> kvp_area in sortList)
        {
            // Only NORMAL areas are collected here.
            if (kvp_area.Value.areaType == AreaInfo.AREA_TYPE.NORMAL)
            {
                normalAreaList.Add(kvp_area);
            }
        }
        //注) sortList、normalAreaList(eventAreaList)内の差分は Value に格納されているデータのみです
        //                                   Key に格納されているタツマエリアID は不変です

        SetBranchNumber();

        //通常エリアを選ぶ場合(エリアから選ぶ場合)
        if (startAreaSelect) {
            //エリア選択するとき
            CreateArea();
        }
        else
        {
            Messages.DebugLog("===================== CheckNextMenu =====================");
            Messages.DebugLog("stage:" + myStage + ", support:" + mySupport);
            //クエスト画面からのエリア確認
            CheckMyArea();
            // The deepest saved step wins, because a support is only kept together with a stage.
            // Each branch relies on CheckMyArea having set myArea, since CreateSupport and the
            // panels after it read its area name.
            if (mySupport != null && myStage != null)
            {
                SelectSupport(mySupport);
            }
            else if (myStage != null)
            {
                CreateSupport(myStage);
            }
            else
            {
                CreateQuest();
            }
        }
    }

    /// <summary>
    /// Numbers areas from the end of each descending list, so the lowest id gets 1. Example: ids
    /// 30, 20, 10 give Count 3, so index 0 gets 3, index 1 gets 2 and index 2 gets 1. The number is
    /// written into the shared AreaInfo objects, so it stays in the data manager's data.
    /// </summary>
    void SetBranchNumber()
    {
        int i = 0;

        i = normalAreaList.Count - 1;
        //通常エリアの分岐番号設定
        for (; i >= 0; i--)
        {
            normalAreaList[i].Value.branch_number = normalAreaList.Count - i;
        }
        i = eventAreaList.Count - 1;
        //イベントエリアの分岐番号設定
        for (; i >= 0; i--)
        {
            eventAreaList[i].Value.branch_number = eventAreaList.Count - i;
        }
    }

    /// <summary>
    /// Comparison for List.Sort that orders by descending id. Example: ids 5 and 9 give 9 - 5 = 4,
    /// a positive result that puts 9 first.
    /// </summary>
    int CompareKeyValuePairArea(KeyValuePair<int, AreaInfo> kvp_area1, KeyValuePair<int, AreaInfo> kvp_area2)
    {
        //大きい順にソート
        return kvp_area2.Value.id - kvp_area1.Value.id;
    }

    void CreateArea()
    {
        CreateNormalArea();
        // The map is set up right after the panel, so activeMapObject exists before the player can
        // pick an area in SelectArea.
        CheckAndSetMapObject();
    }

    void CheckMyArea()
    {
        // Only normal areas are searched; when the tour started on the event side, myArea keeps
        // whatever it held before.
        if (!startEventArea)
        {
            foreach (KeyValuePair<int, AreaInfo> kvp_area in normalAreaList)
            {
                // Matches on the dictionary key, the area ID, which sorting leaves unchanged.
                if(kvp_area.Key == this.selectAreaID) {
                    this.myArea = kvp_area.Value;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Resume path: shows the right map, then opens quests directly without the area list or a
    /// zoom.
    /// </summary>
    void CreateQuest(){
        CheckAndSetMapObject();
        EndAreaDecideMove();
	}

	void CreateNormalArea(){
        state = TOUR_STATE.NORMAL_AREA_SELECT;
        // Instantiated directly rather than through SetNext because no panel comes before the area
        // list.
        activeObject = InstantiateObjects("Prefabs/1_TourItems/new/", NORMAL_AREA_PREFAB, this.gameObject);
        NormalAreaSelect obj = activeObject.GetComponent<NormalAreaSelect>();
		obj.SetActive(MoveArea, normalAreaList, SelectArea);
	}

	void CreateEventArea(){
        state = TOUR_STATE.EVENT_AREA_SELECT;
		activeObject = InstantiateObjects("Prefabs/1_TourItems/new/", EVENT_AREA_PREFAB, this.gameObject);
		EventAreaSelect obj = activeObject.GetComponent<EventAreaSelect>();
		obj.SetActive(MoveArea, eventAreaList, SelectArea);
	}
	
	//エリア選択
	void SelectArea(AreaInfo area, bool isMoveFlg){
		// Keeps the choice, then lets the map zoom in. The map controller calls EndAreaDecideMove
		// by name when its scale tween ends, or at once if no map piece matches the area.
		myArea = area;
        selectAreaID = area.id;

        TourMapController objMap = activeMapObject.GetComponent<TourMapController>();
        objMap.AreaDecisionMove(myArea.tour_area_name, isMoveFlg, this.gameObject, "EndAreaDecideMove");
	}

    void EndAreaDecideMove(){
        Messages.DebugLog("EndAreaDecideMove");
        state = TOUR_STATE.QUEST_SELECT;

        // On the normal path a previous panel exists, so the quest panel slides in with SetNext.
        // On the resume path there may be none, so the panel is created in place and its header
        // back button is wired by hand, which SetNext would otherwise do.
        if (activeObject != null)
        {
            activeObject = SetNext(QUEST_SELECT_PREFAB, true);
        }
        else
        {
            activeObject = InstantiateObjects("Prefabs/1_TourItems/new/", QUEST_SELECT_PREFAB, this.gameObject);
            callBackButton(activeObject.GetComponent<common_Controller>().header_title, "OnPushBackButton", true, true);
        }
        // GoFriendScene is passed so the quest panel can leave for the friend scene.
        activeObject.GetComponent<QuestSelect>().SetActive(myArea, SelectQuest, GoFriendScene);
    }

	//ステージセレクト
	void SelectQuest(StageInfoBase stage){
        myStage = stage;

        int bandID = MusicData.getBandID(myStage.music_id);
        // A locked band is enrolled first; endEnrollBand then continues to CreateSupport with the
        // stored myStage.
        if (BandData.bandList[bandID].open_flg)
        {
            CreateSupport(myStage);
        }
        else
        {
            enrollBand(bandID);
        }
	}

    void enrollBand(int i_band_id){
        //楽曲登録処理
        InstantiateObjects("Prefabs/D_ConnectObjects/", "00_EnrollBand", this.gameObject);
        // Looks up the new object by its child name under this controller and passes endEnrollBand
        // as the completion callback.
        this.transform.FindChild("00_EnrollBand").GetComponent<quest_EnrollBandInfo>().setActive(i_band_id, this.endEnrollBand);
    }

    private void endEnrollBand(int i_band_id)
    {
        //選択したクエストの情報を表示するサポート選択画面へ移動
        CreateSupport(myStage);
    }

    /// <summary>
    /// Takes the attribute from myStage and the id from the argument; every shown caller passes
    /// myStage, so the two agree.
    /// </summary>
    void CreateSupport(StageInfoBase stage){
        state = TOUR_STATE.SUPPORT_SELECT;
        activeObject = SetNext(SUPPORT_SELECT_PREFAB, true);
        activeObject.GetComponent<SupportSelect>().SetActive(myStage.attribute, stage.id, myArea.tour_area_name, SelectSupport, false);
	}

    void SelectSupport(SupportInfo support)
    {
        mySupport = support;
        // A support without a leader gets an empty CardInfo, so the start panel receives a
        // non-null leader card.
        if (mySupport.leaderCard == null)
        {
            mySupport.leaderCard = new CardInfo();
        }

        state = TOUR_STATE.TOUR_START;
        activeObject = SetNext(TOUR_START_PREFAB, true);
        // The last argument is true only when supportPoint equals 10.
        activeObject.GetComponent<TourStart>().SetActive(myStage, mySupport, mySupport.supportPoint == 10);       //サポートと必要管理を表示する画面へ飛ぶ	
	}

    public void OnPushBackButton(){
		// Steps back one state. The area-list states have nothing before them and ignore the
		// press.
		switch (state) {
        case TOUR_STATE.NORMAL_AREA_SELECT:
        case TOUR_STATE.EVENT_AREA_SELECT:
            break;
        case TOUR_STATE.QUEST_SELECT:
            // Only the normal side rebuilds the area list here; on the event side, state and panel
            // stay as they are and only the map is refreshed.
            if (!isEventArea)
            {
                state = TOUR_STATE.NORMAL_AREA_SELECT;
                activeObject = SetBack(NORMAL_AREA_PREFAB, false);
                NormalAreaSelect normalAreaObj = activeObject.GetComponent<NormalAreaSelect>();
                normalAreaObj.SetActive(MoveArea, normalAreaList, SelectArea);
            }

            CheckAndSetMapObject();
            break;        
        case TOUR_STATE.SUPPORT_SELECT:
            state = TOUR_STATE.QUEST_SELECT;

            // Rebuilds the quest panel for the stored myArea with the backward transition.
            activeObject = SetBack(QUEST_SELECT_PREFAB, true);
            QuestSelect questObj = activeObject.GetComponent<QuestSelect>();
            questObj.SetActive(myArea, SelectQuest, GoFriendScene);
            break;
        case TOUR_STATE.TOUR_START:
            // Shows the map again in case it was hidden through SetMapObjectActive while the start
            // panel was up.
            SetMapObjectActive(true);
            state = TOUR_STATE.SUPPORT_SELECT;
            activeObject = SetBack(SUPPORT_SELECT_PREFAB, true);
            SupportSelect supportObj = activeObject.GetComponent<SupportSelect>();
            supportObj.SetActive(myStage.attribute, myStage.id, myArea.tour_area_name, SelectSupport, false);
            break;
        default:
            break;
        }
	}

    /// <summary>
    /// Creates the next panel, passes the new and old panels to onMoveItems_StartMove for the
    /// forward transition, and sets endFlg on the old panel, which may be null. The new panel's
    /// header button calls OnPushBackButton, and header_flg is passed through to callBackButton.
    /// </summary>
    GameObject SetNext(string name, bool header_flg){
        //contaにアクティブ情報を渡し、元あったアクティブオブジェクトを上書き
        //背景も新たなオブジェクトに上書きし、古いアクティブオブジェクトのリスト削除も行う
        GameObject temp = activeObject;
        GameObject act = InstantiateObjects("Prefabs/1_TourItems/new/", name, this.gameObject);
        onMoveItems_StartMove(act, temp);
        if (temp != null) temp.GetComponent<common_Controller>().endFlg = true;

        callBackButton(act.GetComponent<common_Controller>().header_title, "OnPushBackButton", header_flg, true);

        return act;
    }

    /// <summary>
    /// Same as SetNext except that it uses onMoveItems_EndMove, the backward transition.
    /// </summary>
    GameObject SetBack(string name, bool header_flg){
        //contaにアクティブ情報を渡し、元あったアクティブオブジェクトを上書き
        //背景も新たなオブジェクトに上書きし、古いアクティブオブジェクトのリスト削除も行う
        GameObject temp = activeObject;
        GameObject act = InstantiateObjects("Prefabs/1_TourItems/new/", name, this.gameObject);
        onMoveItems_EndMove(act, temp);
        if (temp != null) temp.GetComponent<common_Controller>().endFlg = true;

        callBackButton(act.GetComponent<common_Controller>().header_title, "OnPushBackButton", header_flg, true);

        return act;
    }

    void MoveArea(AreaInfo myArea){        
    }

    /// <summary>
    /// Creates each map the first time it is needed, shows the one matching isEventArea, hides the
    /// other and points activeMapObject at it; later calls only toggle visibility.
    /// </summary>
    void CheckAndSetMapObject()
    {
        if (isEventArea)
        {
            //イベントエリアの場合
            if (eventAreaMapObject == null) {
                eventAreaMapObject = InstantiateObjects("Prefabs/1_TourItems/new/", EVENT_MAP_PREFAB, this.gameObject);
            }
            eventAreaMapObject.SetActive(true);
            activeMapObject = eventAreaMapObject;

            if (normalAreaMapObject != null) {
                normalAreaMapObject.SetActive(false);
            }
        }
        else
        {
            //ノーマルエリアの場合
            if (normalAreaMapObject == null) {
                normalAreaMapObject = InstantiateObjects("Prefabs/1_TourItems/new/", NORMAL_MAP_PREFAB, this.gameObject);
            }
            normalAreaMapObject.SetActive(true);
            activeMapObject = normalAreaMapObject;

            if (eventAreaMapObject != null) {
                eventAreaMapObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Scrolls the active map to area_name and hides its debug scroll buttons; activeMapObject must
    /// already be set by CheckAndSetMapObject.
    /// </summary>
    public void MoveArea(string area_name){
        TourMapController objController = null;
        objController = activeMapObject.GetComponent<TourMapController>();
        if (objController != null)
        {
            objController.StartMapScroll(area_name);
            objController.ChangeMapScrollButton(false);
        }
    }

    public void DebugMapScrollButton(bool active_flg)
    {
        TourMapController obj = null;
        // Picks the map by isEventArea rather than activeMapObject, so the matching map object
        // must already exist.
        if (isEventArea)
        {
            obj = eventAreaMapObject.GetComponent<TourMapController>();
        }
        else
        {
            obj = normalAreaMapObject.GetComponent<TourMapController>();
        }
        obj.ChangeMapScrollButton(active_flg);
    }

    public void GoFriendScene()
    {
        StartCoroutine(GoFriendSceneWithWait());
    }

    IEnumerator GoFriendSceneWithWait()
    {
        // The coroutine delays the scene switch by half a second after GoFriendScene returns.
        yield return new WaitForSeconds(0.5f);

        ObjectManager.Instance.sceneCon.onPushPanelFriend();
    }

    public MapData GetMapData(string area_name)
    {
        // TourMapController.GetMapData also toggles which map pieces are visible, so this lookup
        // changes the display.
        TourMapController obj = activeMapObject.GetComponent<TourMapController>();
        return obj.GetMapData(area_name);
    }

    public void SetMapObjectActive(bool isActive)
    {
        // Does nothing before any map has been created.
        if (activeMapObject != null) {
            activeMapObject.SetActive(isActive);
        }
    }
}
