/*
 * One logo card on the rotating band wheel. It shows a band's logo, name, level and element, swaps
 * its background and scale when it becomes the front card, and fades with distance from the front
 * slot. SetActive wires the atlas, slot and callback. SetBandInfo redraws only when the band index
 * changes and then calls the end callback. The wheel drives SetActiveObject and SetItemAlpha as it
 * turns.
 */
using UnityEngine;
using System;

public class TrainingBandLogo : common_Controller
{
    /// <summary>
    /// posnum is the card's fixed slot on the wheel; bandnum is an index into BandData.bandIDs, not
    /// a band id.
    /// </summary>
    public int posnum;
    public int bandnum;
	public UISprite spriteBandLogo;
	public UITexture spriteLogoBG;
    public Texture2D activeBG;
    public Texture2D unactiveBG;
    public UISprite spriteLogoElementIcon;
    public UISprite[] spriteLogoElemnts;

    public UILabel labelBandName;
    public UILabel labelBandLevel;
    public GameObject labelReleaseRequirement;

    /// <summary>
    /// Caches the last band index drawn. Starting at 99 makes the first SetBandInfo draw, unless
    /// the index really is 99.
    /// </summary>
    int bandnum_bk = 99;

    /// <summary>
    /// Starts true so that the SetActiveObject(false) call in SetActive takes the unselected branch
    /// and shrinks the card.
    /// </summary>
    bool isSelected = true;

    public Vector3 bigScale = Vector3.one;
    public Vector3 smallScale = Vector3.one;

    private Action SetEndCallBack;


    public void SetActive(UIAtlas atlas, int i_posnum, int i_bandnum, System.Action callback)
    {
        spriteBandLogo.atlas = atlas;

        bandnum = i_bandnum;
        // Appends the slot number to the object name, so each call adds another suffix.
        this.gameObject.name = this.gameObject.name + i_posnum;
        SetEndCallBack = callback;
        posnum = i_posnum;
        // The card starts at bigScale, and the following SetActiveObject(false) tweens it from
        // there down to smallScale.
        transform.localScale = bigScale;
        SetBandInfo(bandnum);
        SetActiveObject(false);
    }

    public void SetActiveObject(bool i_flg)
    {
        // Acts only when the selection flips, so the wheel's repeated calls restart the tween only
        // on a real change.
        if (isSelected != i_flg)
        {
            isSelected = i_flg;
            if (i_flg)
            {
                spriteLogoBG.mainTexture = activeBG;
                spriteLogoBG.MakePixelPerfect();

                // The tween starts from the current scale, so a tween that is cut short carries on
                // from where it stopped.
                this.GetComponent<TweenScale>().from = transform.localScale;
                this.GetComponent<TweenScale>().to = bigScale;
                UITweener.Begin<TweenScale>(this.gameObject, 0.2f);
            }
            else
            {
                spriteLogoBG.mainTexture = unactiveBG;
                spriteLogoBG.MakePixelPerfect();

                this.GetComponent<TweenScale>().from = transform.localScale;
                this.GetComponent<TweenScale>().to = smallScale;
                UITweener.Begin<TweenScale>(this.gameObject, 0.2f);
            }
        }
    }

    public void SetBandInfo(int i_bandnum)
    {
        bandnum = i_bandnum;

        if (bandnum_bk != bandnum)
        {
            bandnum_bk = bandnum;

            string levelName = "";
            // This is a two-step lookup: the index gives an id, and the id gives the BandInfo.
            int band_id = BandData.bandIDs[bandnum];
            BandInfo band = BandData.bandList[band_id];
            levelName = band.getLogoImageNew();
            labelBandName.text = band.name;
            labelBandLevel.text = "LV." + band.level.ToString();
            // Replaces the level text with LV.MAX when the level is at or above maxLevel.
            DispBandLevelMax(band);
            labelReleaseRequirement.SetActive(false);
            OtoAttribute at = Utility.getAttribute(band.zokusei_id);
            spriteLogoElementIcon.spriteName = GetElementIconName(at);
            foreach (UISprite sp in spriteLogoElemnts)
            {
                sp.spriteName = "line_" + GetElementIconName(at);
            }
            spriteBandLogo.spriteName = levelName;
            
            // An open_idx of 0 greys the band name.
            if (BandData.bandList[band_id].open_idx == 0)
            {
                labelBandName.color = Color.gray;
                spriteBandLogo.color = Color.white;
            }
            else
            {
                labelBandName.color = Color.white;
                spriteBandLogo.color = Color.white;
            }
            // Runs after every redraw; SetActive must have supplied the callback.
            this.SetEndCallBack();
        }
    }

    void DispBandLevelMax(BandInfo band)
    {
        if (band.level >= band.maxLevel)
        {
            labelBandLevel.text = "LV.MAX";
        }
    }

    string GetElementIconName(OtoAttribute attribute)
    {
        switch (attribute.attribute)
        {
            case OtoAttribute.ATTRIB.FIRE:
                return "fire";
            case OtoAttribute.ATTRIB.WATER:
                return "water";
            case OtoAttribute.ATTRIB.WOOD:
                return "wood";
            case OtoAttribute.ATTRIB.LIGHT:
                return "light";
            case OtoAttribute.ATTRIB.DARK:
                return "dark";
        }
        // Attributes not listed give an empty name, so the line sprites become just "line_".
        return string.Empty;
    }

    public void SetItemAlpha(int activeItemNum)
    {
        // Alpha drops by 0.2 per slot of distance from the front slot. A distance over 6 is
        // measured the other way round a 12-slot ring. For example, with active 0 and posnum 3 the
        // alpha is 0.4. With active 0 and posnum 11 the distance is 11, so 12-11 gives 1 and an
        // alpha of 0.8.
        float itemAlpha = 1 - Mathf.Abs(activeItemNum - posnum) * 0.2f;

        if (Mathf.Abs(activeItemNum - posnum) > 6)
        {
            itemAlpha = 1 - Mathf.Abs(12 - Mathf.Abs(activeItemNum - posnum)) * 0.2f;
        }

        this.GetComponent<common_AlphaTo>().AlphaTo(itemAlpha, 0.1f);
    }
}
