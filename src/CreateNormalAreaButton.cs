/*
 * Drives one button in the normal-area list: SetActive fills it from an AreaInfo and stores a
 * callback, and the owning list later calls SetActiveObject or SetUnActiveObject to switch it
 * between highlighted and plain looks. The index and area stored at setup are read back through
 * the getters and passed to the callback on selection.
 */
using UnityEngine;
using System;

public class CreateNormalAreaButton : MonoBehaviour
{
    private int myIndex;
    private AreaInfo myArea;
    private Action<int, AreaInfo> callback;

    public GameObject    newFlg;
    public GameObject    clearFlg;
    public UILabel       areaNameLabel;
    public UILabel       areaTextLabel;
    public UISprite      mySprite;
    public GameObject    myScaleObj;
    public Color         unActiveColor;
    private Vector3 activeScale = new Vector3(1.1f,1.1f,1.1f);
    private Vector3 unactiveScale = Vector3.one;

    public void SetActive( int    index, AreaInfo area, System.Action<int, AreaInfo>  action)
    {
        myIndex     = index;
        myArea      = area;
        callback    = action;

        // Appends the index zero-padded to four digits to the object name, so index 7 turns a
        // button named "Btn" into "Btn0007".
        this.name += myIndex.ToString().PadLeft(4,'0');
        newFlg.SetActive(myArea.isNew);
        clearFlg.SetActive(myArea.isCleard);
        areaNameLabel.text = myArea.tour_area_name;
        // Every button starts in the inactive colour; only SetActiveObject turns the label white.
        areaNameLabel.color = unActiveColor;
        areaTextLabel.text = myArea.tour_area_text;
    }

    void SelectArea()
    {
        // Needs SetActive to have run first, since the callback is only assigned there.
        callback.Invoke(myIndex, myArea);
    }

    public int GetMyIndex()
    {
        return myIndex;
    }

    public AreaInfo GetMyArea()
    {
        return myArea;
    }

    public  void SetActiveObject()
    {
        mySprite.spriteName = "area_banner_red";
        areaNameLabel.color = Color.white;
        TweenScale tScale = myScaleObj.GetComponent<TweenScale>();
        // The tween starts from the current scale rather than 1, so a tween that is cut off
        // mid-way continues without a visible jump.
        tScale.from = myScaleObj.transform.localScale;
        tScale.to = activeScale;
        UITweener.Begin<TweenScale>(myScaleObj, tScale.duration);
    }

    public  void SetUnActiveObject()
    {
        mySprite.spriteName = "area_banner_blue";
        areaNameLabel.color = unActiveColor;
        TweenScale tScale = myScaleObj.GetComponent<TweenScale>();
        tScale.from = myScaleObj.transform.localScale;
        tScale.to = unactiveScale;
        UITweener.Begin<TweenScale>(myScaleObj, tScale.duration);
    }
}
