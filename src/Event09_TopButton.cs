/// <summary>
/// Event09 top button that, after the base setup, loads the large rank frame and then the top
/// button texture one after the other, with imageLoadState tracking the pending request and
/// returning to NONE once both are set.
/// </summary>
public class Event09_TopButton : ReleaseEventTopButton
{
    public override void SetActive(IReleaseEventTopButton in_eventReceiver, EventInfo in_eventInfo,
        EventTypeInfo.EVENT_TYPE in_eventType, EventBannerInfo in_eventBannerInfo)
    {
        base.SetActive(in_eventReceiver, in_eventInfo, in_eventType, in_eventBannerInfo);

        imageLoadState = ImageLoadState.EVENT_RANK_FRAME;
        getImageData(eventBannerInfo.GetFilePath(), "event_rank_frame_large.png", eventBannerInfo.version_id);
    }

    public override void setImageData(UnityEngine.Texture2D img)
    {
        switch (imageLoadState)
        {
            case ImageLoadState.EVENT_RANK_FRAME:
                textureEventRankFrame.mainTexture = img;
                textureEventRankFrame.MakePixelPerfect();
                imageLoadState = ImageLoadState.EVENT_TOP_BUTTON;
                getImageData(eventBannerInfo.GetFilePath(), "top_button.png", eventBannerInfo.version_id);
                break;

            case ImageLoadState.EVENT_TOP_BUTTON:
                textureEventTopButton.mainTexture = img;
                textureEventTopButton.MakePixelPerfect();
                // NONE ends the chain, so any later texture matches neither case and is ignored.
                imageLoadState = ImageLoadState.NONE;
                break;
        }
    }
}
