/*
 * Shows one reward item on the result screen and animates a running total from the previous count
 * up to the new total. Play fills the labels and starts StartItemDisplay, which reveals the
 * background, then the icon with its sound, then the star effect in timed steps. It then counts
 * the total up frame by frame and finally sets isDisplayFinished.
 */
using UnityEngine;
using System.Collections;

public class HalloweenResultRewardItem : EventRewardItem {
    public UILabel labelItemName;
    public UILabel labelGetItemCountX;
    public UILabel labelTotalItemCount;
    private int gachaPoint;

    public void SetActive(int in_itemType, int in_itemId, int in_getItemCount, int in_totalItemCount, string in_itemName) {
        this.totalItemCount = in_totalItemCount;
        base.SetActive(in_itemType, in_itemId, in_getItemCount, in_itemName, string.Empty);
    }

    protected override void Play() {
        labelItemName.text = itemName;
        labelGetItemCount.text = getItemCount.ToString();

        Vector3 itemCountXPos;
        float labelItemCountWidth = labelGetItemCount.transform.localScale.x;
        itemCountXPos = labelGetItemCountX.transform.localPosition;
        // Moves the "x" label left by the count label's drawn width (relativeSize.x times its x
        // scale) plus half of that scale.
        itemCountXPos.x -= labelItemCountWidth * labelGetItemCount.relativeSize.x + labelItemCountWidth / 2;
        labelGetItemCountX.transform.localPosition = itemCountXPos;

        labelGetItemCountX.text = "x";

        // The count starts at the previous total; for example, a total of 250 with 100 gained
        // starts at 150.
        gachaPoint = totalItemCount - getItemCount;
        SetGachaPointText(gachaPoint);
        StartCoroutine("StartItemDisplay");
    }

    private IEnumerator StartItemDisplay() {
        yield return new WaitForSeconds(0.1f);

        objectGetItemBg.SetActive(true);
        yield return new WaitForSeconds(0.5f);

        SetRewardItemImage();
        playSE(seGetItem);
        yield return new WaitForSeconds(0.5f);

        objectGetItemStarEffect.SetActive(true);
        yield return new WaitForSeconds(0.1f);

        int animationTime = 20;
        // Each frame adds a twentieth of the gain, and at least 1: a gain of 100 adds 5 for 20
        // frames, and a gain of 7 adds 1 for 7 frames.
        int animationSpeed = Mathf.Max(1, getItemCount / animationTime);

        while (gachaPoint < totalItemCount) {
            gachaPoint += animationSpeed;
            SetGachaPointText(gachaPoint);
            yield return null;
        }
        // Clamps any overshoot; for example, a gain of 45 adds 2 per frame and passes the total by
        // 1 on the 23rd frame.
        gachaPoint = totalItemCount;
        SetGachaPointText(gachaPoint);

        isDisplayFinished = true;
    }

    private void SetGachaPointText(int in_count) {
        labelTotalItemCount.text = "現在 " + in_count + "コ";
    }
}
