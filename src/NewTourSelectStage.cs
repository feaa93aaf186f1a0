/*
 * Shows the stage-selection page for the spot and area currently chosen in the NewTourSequencer.
 * If the area's stage list holds its boss stage, the page shows the boss's name, attribute icon
 * and background. It then requests the boss banner image and the jacket atlas bundle, and builds
 * the stage buttons only once the atlas arrives in setAssetsData. Otherwise it builds the buttons
 * at once, with no atlas. Picking a stage stores it in the sequencer and advances to the
 * friend-selection page, and the ranking button opens a modal under this page.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewTourSelectStage : NewTourPageBase
{
    public const string PREFAB_NAME = "NewTourSelectStage";

    public UITexture textureBoss;
    public UITexture textureBossBackground;
    public UILabel labelBossName;
    public UISprite spriteBossSoulIcon;

    public UIDraggablePanel draggablePanel;
    public GameObject objectParentStageButton;

    public UILabel labelAreaName;

    UIAtlas atlasBandJacket;

    NewTourAreaInfo		areaInfo;

    bool isTutorial = false;

    protected override void Tutorial()
    {
        // Dragging is turned off for the tutorial; isTutorial is only read in SetActive, so it
        // affects the highlights only if this runs before that check.
        draggablePanel.enabled = false;
        isTutorial = true;
    }

    public override void SetActive(PageSequencerBase in_sequencer)
    {
        base.SetActive(in_sequencer);

        NewTourSequencer tourSequencer = GetTourSequencer();
        NewTourSpotInfo  spotInfo      = tourSequencer.tourInfo[tourSequencer.selectSpotId];
        NewTourAreaInfo  areaInfo      = spotInfo.areaList[tourSequencer.selectAreaId];

        labelAreaName.text = areaInfo.tour_area_name;

        TourStageInfo  stageInfo = null;

        if ( areaInfo.stageList.ContainsKey( areaInfo.boss_stage_id ) )
        {
            stageInfo = areaInfo.stageList[ areaInfo.boss_stage_id ];
        }

        // The highlight objects are pushed back by 10 depth only in the tutorial, and only when
        // the boss stage exists but is still locked.
        if ( (isTutorial == true) && (stageInfo != null) && (stageInfo.isOpen == false) && (objectsTutorialHilight != null) )
        {
            foreach ( GameObject obj in objectsTutorialHilight )
            {
                obj.transform.NguiAddDepth( -10 );
            }
        }

        // Stored for CreateStageList, which may run later from setAssetsData.
        this.areaInfo = areaInfo;
        
        if ( stageInfo != null )
        {
            // ボスエリア
            BossInfo bossInfo = BossData.bossList[ stageInfo.boss_id ];

            labelBossName.text = bossInfo.name;
            SetDisplayBossAttributeInfo(bossInfo);
            getImageData( bossInfo.getBannerImageFolder() , bossInfo.getImageName()+".png", bossInfo.version_id );

            // The atlas loaded here is handed to setAssetsData, which then builds the stage list.
            getAssetsData( "BundlesAndroid/OtherItems/", "JacketAtlas.unity3d", OptionData.i_version);
        }
        else
        {
            // ノーマルSTAGE
            CreateStageList();
        }
    }

    void SetDisplayBossAttributeInfo(BossInfo bossInfo)
    {
        Texture2D bgTexture = null;

        string BGDirectory = "Images/Boss/Background/";

        // Maps attribute ids 1 to 5 to an icon and background colour; any other id leaves both
        // unchanged, because bgTexture stays null and the current background is kept.
        switch (bossInfo.zokusei_id)
        {
        case 1:
            spriteBossSoulIcon.spriteName = "fire";
            bgTexture             = Resources.Load(BGDirectory + "TourBoss_BG_Red") as Texture2D;
            break;
        case 2:
            spriteBossSoulIcon.spriteName = "water";
            bgTexture             = Resources.Load(BGDirectory + "TourBoss_BG_Blue") as Texture2D;
            break;
        case 3:
            spriteBossSoulIcon.spriteName = "wood";
            bgTexture             = Resources.Load(BGDirectory + "TourBoss_BG_Green") as Texture2D;
            break;
        case 4:
            spriteBossSoulIcon.spriteName = "light";
            bgTexture             = Resources.Load(BGDirectory + "TourBoss_BG_Yellow") as Texture2D;
            break;
        case 5:
            spriteBossSoulIcon.spriteName = "dark";
            bgTexture             = Resources.Load(BGDirectory + "TourBoss_BG_Purple") as Texture2D;
            break;
        }
        if (bgTexture != null)
        {
            textureBossBackground.mainTexture = bgTexture;
        }
    }

    void CreateStageList()
    {
        // Iterates a copy, so the loop is unaffected if the area's own dictionary changes while
        // buttons are created.
        var tmpDic = new Dictionary<int, TourStageInfo>(areaInfo.stageList);

        foreach (KeyValuePair<int, TourStageInfo> pair in tmpDic)
        {
            // Only open stages get a button.
            if (pair.Value.isOpen)
            {
                GameObject obj = InstantiateObjects( "Prefabs/1_TourItems/new/", "QuestButton" , this.objectParentStageButton);
                CreateQuestOne item = obj.GetComponent<CreateQuestOne>();
                item.SetActive( pair.Value.sort_id , this.areaInfo.branch_number , atlasBandJacket, pair.Value , OnSelectStage , OnRankingButton);
            }
        }

        UIGrid grid = this.objectParentStageButton.GetComponent<UIGrid>();
        grid.Reposition();
    }

    void OnMoveFriendScene()
    {
        ObjectManager.Instance.sceneCon.onPushPanelFriend();
    }

    public override void setImageData( Texture2D img )
    {
        textureBoss.mainTexture = img;
    }

    public override void setAssetsData( AssetBundle i_asset )
    {
        // Takes the atlas from the "icons_Jacket" prefab in the bundle and swaps its material
        // shader for one loaded from Resources.
        GameObject prefab = i_asset.Load("icons_Jacket") as GameObject;
        atlasBandJacket = prefab.GetComponent<UIAtlas>();
        atlasBandJacket.spriteMaterial.shader = Resources.Load("Shader/TransparentColored") as Shader;
        
        // On the boss path this is the only place the stage list is built, so it waits on the
        // bundle.
        CreateStageList();
    }

    void OnSelectStage( StageInfoBase in_stageInfo )
    {
        NewTourSequencer tourSequencer = GetTourSequencer();
        // The chosen stage must be stored before advancing, since the next page reads it from the
        // shared sequencer.
        tourSequencer.selectStage = in_stageInfo;

        pageSequencer.NextSequence((int)NewTourController.TourPage.SELECT_FRIEND);
    }

    void OnRankingButton(TourStageInfo in_stageInfo, string in_stageNumber)
    {
        GameObject obj = InstantiateObjects( "Prefabs/1_TourItems/new/", "120_QuestRankingModal" , this.gameObject);
        TourRanking tour_ranking = obj.GetComponent<TourRanking>();
        tour_ranking.SetActive( in_stageInfo, OnMoveFriendScene );
    }
}
