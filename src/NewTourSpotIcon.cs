/*
 * Runs one spot icon on the tour map. SetActive binds it to a NewTourSpotInfo and a receiver,
 * shows the name and NEW mark, and greys the icon when the spot is not released or not open.
 * Update fires the emphasis animation trigger at fixed intervals and passes the screen-centre
 * state to the name display every frame. Tutorial methods raise the icon above the map, and a tap
 * reports the spot with its zoom settings to the receiver.
 */
using UnityEngine;

public class NewTourSpotIcon : common_Controller
{
    public GameObject objectTutorialFocus;
    public NewTourFocusSpotName displaySpotName;
    public UILabel      labelSpotName;

    public UITexture textureSpotIcon;

    public GameObject objectNewIcon;

    public int      index;
    public string   name;
    public float    zoomScale;
    public Vector2  zoomPosition;

    public Animator animatorEmphasis;
    /// <summary>
    /// Seconds between emphasis triggers.
    /// </summary>
    public float    emphasisAnimationInterval = 10f;

    INewTourSpotSelect eventReceiver;
    NewTourSpotInfo    spotInfo;

    bool    isPlayEmphasisAnimation;
    float   emphasisAnimationTimer;

    bool    isSetTutorial;
    bool    isDisplayTutorialStep;

    bool    isScreenCenterClosest;

    void Update()
    {
        // The timer runs only while emphasis is on and the spot is released; with the default 10
        // it triggers once the running total passes 10 seconds and then restarts from 0.
        if ( (isPlayEmphasisAnimation == true) && (spotInfo.isRelease == true) )
        {
            emphasisAnimationTimer += Time.deltaTime;
            if ( emphasisAnimationTimer > emphasisAnimationInterval )
            {
                emphasisAnimationTimer = 0f;
                if ( animatorEmphasis != null )
                {
                    animatorEmphasis.SetTrigger("Emphasis");
                }
            }
        }

        // Forwards the state set by SetScreenCenterClosestState, so the name display updates on
        // the frame after that state changes.
        displaySpotName.SetFocus( isScreenCenterClosest );
    }

    public void SetActive( INewTourSpotSelect in_eventReceiver, NewTourSpotInfo in_spotInfo )
    {
        this.eventReceiver = in_eventReceiver;
        this.spotInfo      = in_spotInfo;

        name = spotInfo.name;

        labelSpotName.text = name;

        isPlayEmphasisAnimation = true;
        emphasisAnimationTimer = 0f;

        textureSpotIcon.color = Color.white;

        objectNewIcon.SetActive( spotInfo.isNew );

        displaySpotName.SetActive(this);

        // A spot that is unreleased or unopened is dimmed to 60% grey and never starts emphasis
        // here.
        if (spotInfo.isRelease == false || spotInfo.isOpen == false)
        {
            textureSpotIcon.color = new Color(0.6f,0.6f,0.6f);
            isPlayEmphasisAnimation = false;
        }
    }

    public void Tutorial()
    {
        // Runs only once per icon, so the panel is added and the depth raised a single time.
        if (isSetTutorial == false)
        {
            isSetTutorial = true;

            UIPanel panel = gameObject.AddComponent<UIPanel>();
            // The added panel sorts its widgets by depth, so the depth raise in
            // SetDisplayTutorilStepUp takes effect for this icon's widgets.
            panel.sortByDepth = true;

            DisplayTutorialFocus(true);

            SetDisplayTutorilStepUp();

            //  ボタンを最前面に押し出す

            BoxCollider touchCollider = textureSpotIcon.collider as BoxCollider;
            Vector3 center = touchCollider.center;
            center.z = -100.0f;
            touchCollider.center = center;

            // ドラッグコンポーネント切る
            UIDragPanelContents contentSpot = textureSpotIcon.GetComponent<UIDragPanelContents>();
            if ( contentSpot != null )
            {
                contentSpot.enabled = false;
            }
        }
    }

    public  void  DisplayTutorialFocus(bool in_isDisplsy)
    {
        if ( objectTutorialFocus != null )
        {
            objectTutorialFocus.SetActive(in_isDisplsy);
        }
    }

	public  void    SetTouchEnable( bool in_isEnable )
	{
		textureSpotIcon.collider.enabled = in_isEnable;
	}

    public void SetDisplayNewIcon( bool isDisplay )
    {
        // NEW is shown only for spots flagged new, whatever isDisplay asks.
        objectNewIcon.SetActive( spotInfo.isNew ? isDisplay : false );
    }

    public void SetDisplaySpotName( bool isDisplay )
    {
        displaySpotName.gameObject.SetActive( isDisplay );
    }

    public  void    SetPlayEmphasisAnimation( bool in_isPlay )
    {
        // Emphasis can only be turned on for open spots.
        isPlayEmphasisAnimation = spotInfo.isOpen ? in_isPlay : false;
    }

    public void SetScreenCenterClosestState( bool in_isClosest )
    {
        isScreenCenterClosest = in_isClosest;
    }

    public  void    SetFocus()
    {
        textureSpotIcon.color = Color.white;
    }

    public  void    SetDisplayTutorilStepUp()
    {
        // The flag keeps the +12 and -12 depth changes paired, so repeated calls cannot push the
        // icon further up or down.
        if ( isDisplayTutorialStep == false )
        {
            isDisplayTutorialStep = true;
            this.transform.NguiAddDepth( 12 );
        }
    }

    public  void    SetDisplayTutorilStepBack()
    {
        if ( isDisplayTutorialStep == true )
        {
            isDisplayTutorialStep = false;
            this.transform.NguiAddDepth( -12 );
        }
    }

    void OnSelectSpot()
    {
        // The tutorial focus is hidden before the receiver is notified.
        DisplayTutorialFocus(false);
        eventReceiver.OnSelectSpot( spotInfo, zoomScale, zoomPosition );
    }
}
