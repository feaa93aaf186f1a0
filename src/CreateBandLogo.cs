/*
 * Sets up one band logo button: it renames the object with the band id, fills the name and level
 * labels, sets the logo sprite, and hands the band back through the callback when pressed.
 */
using UnityEngine;
using System;

public class CreateBandLogo : common_Controller {

    public UISprite myBandLogoSprite;
    public UILabel BandNameLabel;
    public UILabel LevelLabel;

    private BandInfo myBand;

    private Action<BandInfo> callBackOnPushBandLogo;

    public void SetActive(BandInfo band, Action<BandInfo> callback) {
        callBackOnPushBandLogo = callback;

        myBand = band;

        // The id is padded to four digits, so band 12 appends "0012" to the object's name.
        gameObject.name = gameObject.name + myBand.id.ToString().PadLeft(4, '0');

        BandNameLabel.text = myBand.name;
        // The level is appended to the label's existing text rather than replacing it.
        LevelLabel.text = LevelLabel.text + myBand.level.ToString();
      
        SetButtonSprite(myBand.getLogoImage());
		myBandLogoSprite.GetComponent<UISprite>().MakePixelPerfect();

	}

    public void SetButtonSprite(string name) {
        changeButtonImage(gameObject, name, "Background");
    }

    private void OnPushBandLogo() {
        Messages.DebugLog("OnPushBandLogo");
        callBackOnPushBandLogo(myBand);
    }
}
