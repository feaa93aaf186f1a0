/*
 * Event10 header meter. Before the boss appears it fills the meter from a value scaled by 1/100;
 * afterwards it shows and loads a warning image instead.
 */
using UnityEngine;

public class Event10_HeaderBossMeter : common_Controller
{
    public const string PREFAB_NAME = "Event10_HeaderBossMeter";

    public const string BOSS_APPEAR_WARNING = "boss_appear_warning.png";

    public OneWayMeter meter;
    public UITexture textureWarning;

    public void SetSctive(EventBannerInfo in_eventBannerInfo, float in_meterValue, bool in_isBossAppear)
    {
        if (!in_isBossAppear)
        {
            // Scales the value down by 100, so 45 sets the meter to 0.45.
            meter.SetMeter(in_meterValue / 100);
        }
        else
        {
            textureWarning.gameObject.SetActive(true);
            getImageData(in_eventBannerInfo.GetFilePath(), BOSS_APPEAR_WARNING, in_eventBannerInfo.version_id);
        }
    }

    public override void setImageData(Texture2D img)
    {
        textureWarning.mainTexture = img;
        textureWarning.MakePixelPerfect();
    }
}
