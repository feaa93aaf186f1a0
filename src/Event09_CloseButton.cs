/*
 * Close button variant: after base setup, it requests the small rank frame image from the event
 * banner's path when textureEventRankFrame is assigned, and shows that image at pixel-perfect size
 * once it arrives.
 */
using UnityEngine;

public class Event09_CloseButton : ReleaseEventCloseButton
{
    public override void SetActive(IReleaseEventCloseButton in_eventReceiver, EventInfo in_eventInfo, EventTypeInfo.EVENT_TYPE in_eventType, EventBannerInfo in_eventBannerInfo)
    {
        base.SetActive(in_eventReceiver, in_eventInfo, in_eventType,in_eventBannerInfo);

        if (textureEventRankFrame != null)
        {
            getImageData(eventBannerInfo.GetFilePath(), "event_rank_frame_small.png", eventBannerInfo.version_id);
        }
    }
    /// <summary>
    /// OnFinishLoading後の非同期処理で使う
    /// </summary>
    /// <param name="img"></param>
    public override void setImageData(Texture2D img)
    {
        textureEventRankFrame.mainTexture = img;
        textureEventRankFrame.MakePixelPerfect();
    }
}
