/*
 * Event10 map gacha button. SetActive stores the tap callback and requests the button image, and
 * the scale effect is enabled only once the texture is set.
 */
using System;
using UnityEngine;

public class Event10_MapGachaButton : common_Controller
{
    public const string PREFAB_NAME = "Event10_MapGachaButton";

    public const string MAP_GACHA_BUTTON = "map_gacha_button.png";

    public UITexture textureGachaButton;
    public UIButtonScale buttonScale;

    Action onGachaButton;

    public void SetActive(EventBannerInfo in_eventGachaBanner, Action in_onGachaButton)
    {
        onGachaButton = in_onGachaButton;

        getImageData(in_eventGachaBanner.GetFilePath(), MAP_GACHA_BUTTON, in_eventGachaBanner.version_id);
    }

    public override void setImageData(Texture2D img)
    {
        textureGachaButton.mainTexture = img;
        textureGachaButton.MakePixelPerfect();

        buttonScale.enabled = true;
    }

    /// <summary>
    /// Does nothing if no callback was given.
    /// </summary>
    void OnGachaButton()
    {
        if (onGachaButton != null)
        {
            onGachaButton();
        }
    }
}
