/*
 * Shows a countdown panel for whichever band attribute BandData.bestConditionAttributeId names.
 * SetActive builds the info and count-over texts, passes the limit time and count-over text to the
 * base countdown, and then colours the background and picks the soul icon for that attribute.
 */
using UnityEngine;
using System;

public class BestConditionViewer : CountDownBase
{

    public UISprite	spriteSoulIcon;

    private string  baseInfoText    = "\n絶好調中！";     // 基本の説明文
    private string  countOverText   = string.Empty;     // カウントオーバー時の説明文
    private string elementText = "属性バンド";

    public void SetActive(DateTime in_limitTime, int in_attributeId, Action<string> in_callbackEnd = null) {

        // SetInfoText must run before the base SetActive so that countOverText holds the finished
        // message rather than its empty initial value.
        SetInfoText();
        SetActive(in_limitTime, countOverText, in_callbackEnd);

        // EXバンドの場合
        if(BandData.bestConditionAttributeId == 10) {
            spriteBg.spriteName = AtlasUtility.NAME_OF_FRAME_ATLAS_SPRITE._00RCRainbowBaseBg.ToString();
            spriteBg.color = Color.white;
        }else {
            spriteBg.color = gameConfig.GetAttributeColor(BandData.bestConditionAttributeId, gameConfig.ATTRIBUTE_COLOR_TYPE.TYPE_GAME_BACKGROUND_COLOR_01);
        }

        spriteSoulIcon.spriteName = AtlasUtility.GetSoulIconSprite(BandData.bestConditionAttributeId);
    }

    private void SetInfoText() {

        // EXバンドの場合
        if(BandData.bestConditionAttributeId == 10) {
            elementText = "バンド";
        }else {
            elementText = "属性バンド";
        }

        // 文章を取得
        countOverText = Messages.GetSoulAttributeText(BandData.bestConditionAttributeId) + elementText + "の絶好調時間が終了しました。";
        lblInfoText.text = Messages.GetSoulAttributeText(BandData.bestConditionAttributeId) + elementText + baseInfoText;
    }
}
