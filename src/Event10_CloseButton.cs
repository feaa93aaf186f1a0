/// <summary>
/// Event10 close button that, after the base setup, loads the small rank frame image and sets it on
/// the rank frame texture.
/// </summary>
public class Event10_CloseButton : ReleaseEventCloseButton
{
    public override void SetActive(IReleaseEventCloseButton in_eventReceiver, EventInfo in_eventInfo,
        EventTypeInfo.EVENT_TYPE in_eventType, EventBannerInfo in_eventBannerInfo)
    {
        base.SetActive(in_eventReceiver, in_eventInfo, in_eventType, in_eventBannerInfo);

        // Without an assigned rank frame texture, no image is requested.
        if (textureEventRankFrame != null)
        {
            getImageData(eventBannerInfo.GetFilePath(), "event_rank_frame_small.png",
                eventBannerInfo.version_id);
        }
    }

    public override void setImageData(UnityEngine.Texture2D img)
    {
        textureEventRankFrame.mainTexture = img;
        textureEventRankFrame.MakePixelPerfect();
    }
}
