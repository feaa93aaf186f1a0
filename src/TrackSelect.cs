/*
 * Shows a row of difficulty buttons, marks those above the track's maximum as unusable, highlights
 * the chosen one and reports each change through a callback. SetActive must run first: it sets the
 * maximum and the callback, then selects the highest allowed difficulty. The numbered push
 * handlers all go through OnPushDifficult.
 */
using UnityEngine;

/// <summary>
/// Track select.
/// </summary>
public class TrackSelect : SBRBehaviour
{
    public UISprite[] difficultItems;

    public int setTrackNum;

    int maxDifficult;

    string spriteOff = "button1";
    string spriteOn = "button2";
    string spriteUnuse = "button3";

    System.Action callbackChange;

    public void SetActive(MusicInfo music, int max_difficult, System.Action callbackChange)
    {
        this.callbackChange = callbackChange;

        maxDifficult = max_difficult;
        // Buttons are indexed from zero while difficulties start at one, so index i stands for
        // difficulty i+1. With a maximum of 3, indices 3 and up get the unusable sprite.
        for (int i = 0; i < difficultItems.Length; i++)
        {
            if ((i + 1) > maxDifficult)
            {
                difficultItems[i].spriteName = spriteUnuse;
            }
        }

        setTrackNum = maxDifficult;

        OnPushDifficult(setTrackNum);
    }

    void SetItemActive(int difficult)
    {
        // Only usable buttons are reset to the off sprite, so disabled ones keep spriteUnuse.
        for (int i = 0; i < difficultItems.Length; i++)
        {
            if ((i + 1) <= maxDifficult)
            {
                difficultItems[i].spriteName = spriteOff;
            }
        }

        // Converts the difficulty to an index and clamps it to the array, e.g. difficulty 0 gives
        // index 0, and difficulty 10 with 8 buttons gives index 7.
        int i_num = difficult - 1;

        if (i_num < 0)
        {
            i_num = 0;
        }

        if ((i_num + 1) >= difficultItems.Length)
        {
            i_num = difficultItems.Length - 1;
        }

        difficultItems[i_num].spriteName = spriteOn;
    }

    /// <summary>
    /// Tints every direct child of parent that has a UIWidget; children without one are skipped.
    /// </summary>
    void SetItemOne(Transform parent,Color color)
    {
        foreach (Transform t_child in parent)
        {
            UIWidget widget = t_child.GetComponent<UIWidget>();
            if (widget != null)
            {
                widget.color = color;
            }
        }
    }

    void OnPushDifficult(int difficult)
    {
        Debug.Log("OnPushDifficult" + difficult + "/" + maxDifficult);

        // Presses above maxDifficult are ignored, so unusable buttons do nothing. callbackChange
        // must already have been set by SetActive.
        if (difficult <= maxDifficult)
        {
            setTrackNum = difficult;
            SetItemActive(setTrackNum);
            callbackChange();
        }
    }

    void OnPushDifficult1()
    {
        OnPushDifficult(1);
    }

    void OnPushDifficult2()
    {
        OnPushDifficult(2);
    }

    void OnPushDifficult3()
    {
        OnPushDifficult(3);
    }

    void OnPushDifficult4()
    {
        OnPushDifficult(4);
    }

    void OnPushDifficult5()
    {
        OnPushDifficult(5);
    }

    void OnPushDifficult6()
    {
        OnPushDifficult(6);
    }

    void OnPushDifficult7()
    {
        OnPushDifficult(7);
    }

    void OnPushDifficult8()
    {
        OnPushDifficult(8);
    }
}
