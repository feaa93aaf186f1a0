/*
 * Base for event gauge panels. SetActive takes the event data from a RoomEventController, picks
 * the EventTypeInfo for the given type, requests the top banner and runs the icon and balloon
 * hooks that subclasses can override. Update drives the inherited CountDown while isCountTimer is
 * set.
 */
using UnityEngine;

public class EventGaugeBase : CountDownBase
{
    /// <summary> バナー </summary>
    public UITexture texBanner;

    /// <summary> サプライズ風船？ </summary>
    public GameObject objSurpriseBalloon;

    /// <summary> アイコン周りのエフェクト？ </summary>
    public GameObject objIconEffect;

    /// <summary> カップ達成具合いのゲージ </summary>
    public UISprite   spriteGauge;

    public EventInfo eventInfo;
    public EventList eventList;
    public EventTypeInfo eventTypeInfo;

    public void SetActive(RoomEventController in_eventController, EventTypeInfo.EVENT_TYPE in_eventType, System.Action<string> in_callbackEnd = null)
    {
        this.eventInfo = in_eventController.eventInfo;
        this.eventList = in_eventController.eventList;
        // The enum's integer value is used directly as the index into event_types, so that list
        // has to be ordered to match EVENT_TYPE.
        this.eventTypeInfo = this.eventInfo.event_types[ ( int ) in_eventType ];

        SetBanner();
        SettingIcon();
        SettingSurpriseBalloon();
    }


    public void Update()
    {
        if( !this.isView && this.gameObject.transform.GetChild( 0 ).gameObject.activeSelf ) {
        }

        if( isCountTimer ) {
            CountDown();
        }
    }

    public virtual void SettingIcon() { }
    /// <summary>
    /// By default the balloon is hidden; overrides can replace this.
    /// </summary>
    public virtual void SettingSurpriseBalloon() {
        this.objSurpriseBalloon.SetActive( false );
    }

    public void SetBanner()
    {
        // Eventリストは一つのエリアのみしか持ち合わせていない想定なのでこれでいける
        EventAreaInfo eventAreaInfo = new EventAreaInfo();
        foreach ( var eventArea in eventTypeInfo.areaList.Values )
        {
            eventAreaInfo = eventArea;
            break;
        }

        // The banner is named by eventList.img_url inside the TopBanner folder; setImageData puts
        // the texture on texBanner.
        getImageData( "Images/Event/TopBanner/", this.eventList.img_url );
    }


    public override void setImageData( Texture2D img )
    {
        texBanner.mainTexture = img;
    }


    public virtual void CallBackLimitOver( string in_text ){
    }

    public void OnPushBanneer()
    {
        ObjectManager.Instance.sceneCon.onPushPanelTourEvent();
    }

    public virtual void OnPushGaugeMaxIcon()
    {
        ObjectManager.Instance.sceneCon.onPushRoom(false);
    }
}
