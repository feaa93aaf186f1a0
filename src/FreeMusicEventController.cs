/*
 * Runs a two-page free-music event flow inside this object's GameObject: first a stage-selection
 * page, then a deck-selection page. SetActive stores the area, banner and callbacks and opens the
 * stage page. When that page reports a choice through SelectStage, the stamina cost, stage and
 * music are kept and the deck page slides in. The back button is routed by free_event_state: from
 * the deck page it rebuilds the stage page with a backward slide, and from the stage page it
 * closes the flow through the caller's callback or the tour event root. activeObject holds the
 * page currently shown, and SwitchPage animates it out.
 */
using UnityEngine;

public class FreeMusicEventController : common_Controller {

    private const string SELECT_STAGE_PREFAB = "25_FreeMusicSelect";
    private const string SELECT_DECK_PREFAB  = "14_TourStart";

    /// <summary>
    /// Tracks which page is on screen so OnPushBackButton knows whether to step back or close.
    /// </summary>
    private enum FREE_EVENT_STATE {
        SELECT_STAGE = 0,
        SELECT_DECK  = 1,
    }

    private AreaInfo    myArea;
    private UITexture   myBannerTexture;
    private StageInfoBase   myStage;
    private int         useStamina;
    private SupportInfo mySupport;
    private MusicInfo   myMusic;
    /// <summary>
    /// Null until the first stage page is built, which is how CreateSelectStage tells first entry
    /// apart from a return from the deck page.
    /// </summary>
    private GameObject  activeObject;
    
    private FREE_EVENT_STATE free_event_state;

    private System.Action<GameObject, bool> callback;
    private System.Action callbackGoFriendScene;

    void Update () {
        base.checkEnd();
    }
    
    public void SetActive( AreaInfo myArea, UITexture myBannerTexture, System.Action<GameObject, bool> callback, System.Action callbackGoFriendScene  ) {
        this.myArea            = myArea;
        this.myBannerTexture   = myBannerTexture;
        this.callback          = callback;
        this.callbackGoFriendScene = callbackGoFriendScene;
        CreateSelectStage( false );
    }

    private void CreateSelectStage( bool pageBackFlg ) {
        free_event_state = FREE_EVENT_STATE.SELECT_STAGE;

        // On first entry there is no old page to slide away from, so the stage page is created
        // directly with its own entrance animation and back-button hookup. Later calls go through
        // SwitchPage, which does both.
        if( activeObject == null ) {
            activeObject = InstantiateObjects( "Prefabs/2_TourEventItem/", SELECT_STAGE_PREFAB, gameObject );
            common_Controller com = activeObject.GetComponent<common_Controller>();
            callBackButton( com.header_title, "OnPushBackButton", true, true );
            onMoveItem_Start( activeObject );
        }
        else {
            activeObject = SwitchPage( "Prefabs/2_TourEventItem/", SELECT_STAGE_PREFAB, true, pageBackFlg );
        }
        
        TourEventFreeMusicSelect selectStage = activeObject.GetComponent<TourEventFreeMusicSelect>();
        // SelectStage is passed as the stage page's callback, so choosing a stage on that page is
        // what advances the flow to the deck page.
        selectStage.SetActive( myArea, myBannerTexture, SelectStage, callbackGoFriendScene );   
    }

    private void SelectStage( int useStamina, StageInfoBase myStage ) {
        this.useStamina       = useStamina;
        this.myStage          = myStage;

        // A music_id of 0 skips the musicList lookup and uses an empty MusicInfo instead.
        if( this.myStage.music_id != 0 )
            myMusic = MusicData.musicList[ this.myStage.music_id ];
        else
            myMusic = new MusicInfo();

        // Support choice is reset to a fresh SupportInfo every time a stage is picked.
        mySupport             = new SupportInfo();
        CreateSelectDeck( false );
    }
    
    private void CreateSelectDeck( bool pageBackFlg ) {
        free_event_state = FREE_EVENT_STATE.SELECT_DECK;

        activeObject = SwitchPage( "Prefabs/1_TourItems/new/", SELECT_DECK_PREFAB, true, pageBackFlg );

        TourStart oTourStart = activeObject.GetComponent<TourStart>();
        oTourStart.SetActive( myStage, mySupport, false, true, false );
    }
    
    private void OnPushBackButton() {
        switch( free_event_state ) {
        case FREE_EVENT_STATE.SELECT_STAGE:
            onMoveItem_End( activeObject );
            if( callback != null )
            {
                this.callback( gameObject, false );
            }
            else
            {
                // With no caller callback, the close request is handed to the TourEventController
                // on the shared tour event root.
                TourEventController tec = ObjectManager.Instance.TourEventRoot.GetComponent<TourEventController>();
                tec.OnPushBackButtonPanel( gameObject, false );
            }
            break;

        case FREE_EVENT_STATE.SELECT_DECK:
            CreateSelectStage( true );
            break;

        default:
            break;
        }
    }

    /// <summary>
    /// Builds the new page, plays the backward or forward slide between the new and old pages, and
    /// flags the old page's controller to end. The caller must store the returned page in
    /// activeObject.
    /// </summary>
    private GameObject SwitchPage( string file_path, string prefab_name, bool header_flg, bool pageBack_flg ) {
        // set objects
        GameObject old_page = activeObject;
        GameObject new_page = InstantiateObjects( file_path, prefab_name, gameObject );
        
        // move to
        if( pageBack_flg ) {
            onMoveItems_EndMove( new_page, old_page );
        }
        else {
            onMoveItems_StartMove( new_page, old_page );
        }

        // deactivation exist old object
        if( old_page != null ) {
            common_Controller ccom = old_page.GetComponent<common_Controller>();
            // The old page is only flagged through endFlg here; it is not destroyed by this
            // method.
            ccom.endFlg = true;
        }
        
        // header control
        common_Controller com = new_page.GetComponent<common_Controller>();
        // Rewires the new page's header back button to this controller's OnPushBackButton, so back
        // presses on every page arrive here.
        callBackButton( com.header_title, "OnPushBackButton", header_flg, true );

        return new_page;
    }

}
