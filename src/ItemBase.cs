/*
 * Fills a reward slot with either a bromide card or an item icon, writes a caption under it and
 * starts a background colour tween chosen by the effect type. Each SetActive overload hides the
 * display it does not use and stores the effect type. SetItemEffect then configures the TweenColor
 * on spriteItemBg, so that object must carry the component. The item overload also rescales the
 * caption by item type through SetResizeText.
 */
using UnityEngine;

public class ItemBase : SBRBehaviour {

    public enum EFFECT_TYPE {
        NORMAL,
        RARE,
        HIGH_RARE,
        ULTRA_RARE,
        STAMINA_BST_REWARD
    }

    /// <summary>
    /// ラベルのアンカーポイント
    /// </summary>
    public UILabel lblUnderInfo;
    /// <summary>
    /// アイテムアイコン
    /// </summary>
    public ItemIcon itemData;
    /// <summary>
    /// アイテムブロマイド
    /// </summary>
    public BromideMakeCardOne cardItemData;

    public UISprite spriteItemBg;

    /// <summary>
    /// 演出効果
    /// </summary>
    private EFFECT_TYPE effectType;

    /// <summary>
    /// カードスロットの中身のセット
    /// </summary>
    /// <param name="in_card">In_card.</param>
    /// <param name="in_index">In_index.</param>
    /// <param name="in_obj">In_obj.</param>
    /// <param name="in_itemCount">In_item count.</param>
    /// <param name="in_effectType">In_effect type.</param>
    public void SetActive(CardInfo in_card, int in_index, GameObject in_obj, int in_itemCount, EFFECT_TYPE in_effectType) {
        cardItemData.setActive(in_card, in_index, in_obj);
        // Count caption: for example, a count of 3 gives "x 3".
        lblUnderInfo.text = "x " + in_itemCount;
        itemData.gameObject.SetActive(false);
        effectType = in_effectType;
        SetItemEffect();
    }

    /// <summary>
    /// アイテムアイコンの中身のセット ガチャ・チャレンジウィンドウ
    /// </summary>
    /// <param name="in_itemType">In_item type.</param>
    /// <param name="in_itemId">In_item identifier.</param>
    /// <param name="in_itemCount">In_item count.</param>
    /// <param name="in_itemName">In_item name.</param>
    /// <param name="in_effectType">In_effect type.</param>
    public void SetActive(int in_itemType, int in_itemId, int in_itemCount, string in_itemName, EFFECT_TYPE in_effectType)
    {
        itemData.SetActive(in_itemType, in_itemId, in_itemCount, in_itemName);
        cardItemData.gameObject.SetActive(false);
        // A line break is appended when the current text is longer than three characters. The
        // label is then handed to ItemData.GetItemUnitText, and its return value replaces the
        // text.
        lblUnderInfo.text += lblUnderInfo.text.Length > 3 ? "\n" : string.Empty;
        lblUnderInfo.text = ItemData.GetItemUnitText(in_itemType, lblUnderInfo );
        // The caption's size comes from its local scale, so the returned vector sets the text size
        // for this item type.
        lblUnderInfo.transform.localScale = SetResizeText(in_itemType);
		effectType = in_effectType;
		SetItemEffect();
	}

    private void SetItemEffect() {
        // NORMAL stops the tween. RARE, HIGH_RARE and ULTRA_RARE all use the same two colours.
        // STAMINA_BST_REWARD runs from gameConfig.COLOR_STAMINA_BOOSTER to the colour (165, 235,
        // 85) divided by 255. In each case from and to are set before the tween is enabled, so it
        // starts with the new colours.
        switch (effectType) {
            case EFFECT_TYPE.NORMAL:
                spriteItemBg.gameObject.GetComponent<TweenColor>().enabled = false;
                break;
            case EFFECT_TYPE.RARE:
                spriteItemBg.gameObject.GetComponent<TweenColor>().from = new Color(0.75f, 0.45f, 1.0f, 1.0f);
                spriteItemBg.gameObject.GetComponent<TweenColor>().to = new Color(1.0f, 0.61f, 1.0f, 1.0f);
                spriteItemBg.gameObject.GetComponent<TweenColor>().enabled = true;
                break;
            case EFFECT_TYPE.HIGH_RARE:
                spriteItemBg.gameObject.GetComponent<TweenColor>().from = new Color(0.75f, 0.45f, 1.0f, 1.0f);
                spriteItemBg.gameObject.GetComponent<TweenColor>().to = new Color(1.0f, 0.61f, 1.0f, 1.0f);
                spriteItemBg.gameObject.GetComponent<TweenColor>().enabled = true;
                break;
            case EFFECT_TYPE.ULTRA_RARE:
                spriteItemBg.gameObject.GetComponent<TweenColor>().from = new Color(0.75f, 0.45f, 1.0f, 1.0f);
                spriteItemBg.gameObject.GetComponent<TweenColor>().to = new Color(1.0f, 0.61f, 1.0f, 1.0f);
                spriteItemBg.gameObject.GetComponent<TweenColor>().enabled = true;
                break;
            case EFFECT_TYPE.STAMINA_BST_REWARD:
                spriteItemBg.gameObject.GetComponent<TweenColor>().from = gameConfig.COLOR_STAMINA_BOOSTER;
                spriteItemBg.gameObject.GetComponent<TweenColor>().to = new Color(165f / 255f, 235f / 255f, 85f / 255f, 1.0f);
                spriteItemBg.gameObject.GetComponent<TweenColor>().enabled = true;
                break;
        }
    }

    /// <summary>
    /// アイテム種別に応じた文字サイズ調整
    /// </summary>
    /// <returns>The resize text.</returns>
    /// <param name="in_itemType">In_item type.</param>
    private Vector3 SetResizeText(int in_itemType) {
		
		// Returns the label scale with z kept at 1: type 5 gives 25, types 4 and 13 give 19, and
		// any other type gives 28.
		switch(in_itemType){
			case 5:
				return new Vector3(25f, 25f, 1f);

			case 4:
				return new Vector3(19f, 19f, 1f);
			
			case 13:
				return new Vector3(19f, 19f, 1f);
			
			default:
				return new Vector3(28f, 28f, 1f);
		}		
    }
}
