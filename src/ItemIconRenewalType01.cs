/*
 * An item icon variant that adds rarity and level badges, a background tint, an "x"-prefixed count
 * and a name cell to the base ItemIcon display. The CardInfo and Color overloads apply their extra
 * piece and then go through this class's four-argument SetActive. That method passes the stored
 * card to the base under card_info for music sheets and lets the base render. It then overwrites
 * the count label and fills the name cell from SetItemNameData.
 */
using UnityEngine;
using System.Collections.Generic;

/*
 * ItemIconRenewalType01
 */
public class ItemIconRenewalType01 : ItemIcon
{
    public PartDetailCell itemNameAndIcon;
    
    public UISprite spriteItemMiniIcon;
    
    public UISprite spriteBackGround;
    public UISprite spriteRare;
    public UILabel textLv;
    
    /// <summary>
    /// Kept between calls, so a music sheet rendered through the four-argument overload uses
    /// whichever card was stored last.
    /// </summary>
    public CardInfo cardInfo;
    
    public string strItemCountX = "x ";
    
    public void SetActive(int in_itemType, int in_itemId, int in_itemCount, string in_itemName, CardInfo in_card){
        
        cardInfo = in_card;
        
        // Rarity and level are set only when spriteRare is assigned, and in_card must then be
        // non-null. The level is zero-padded to two digits, so 7 shows "07".
        if(spriteRare != null){
            spriteRare.spriteName = AtlasUtility.GetBromideRarerity(in_card.rare);
            spriteRare.MakePixelPerfect();
            textLv.text = in_card.level.ToString().PadLeft(2,'0');
        }
        
        SetActive(in_itemType, in_itemId, in_itemCount, in_itemName);
    }
    
    public void SetActive(int in_itemType, int in_itemId, int in_itemCount, string in_itemName, Color in_colorBackGround){
        if(spriteBackGround != null){
            spriteBackGround.color = in_colorBackGround;
        }
        SetActive(in_itemType, in_itemId, in_itemCount, in_itemName);
    }

    /// <summary>
    /// This method hides ItemIcon's four-argument SetActive rather than overriding it. Calls made
    /// through an ItemIcon reference, including the base's own retry after the atlas loads,
    /// therefore skip the count and name steps here.
    /// </summary>
    public void SetActive(int in_itemType, int in_itemId, int in_itemCount, string in_itemName){
        Dictionary<string, object> dicTemp = new Dictionary<string, object>();
        if(in_itemType == (int)MstItemData.ITEM_TYPE.MUSIC_SHEET){
            dicTemp.Add( customOptionKeys.card_info.ToString(), cardInfo );
        }
        
        base.SetActive(in_itemType, in_itemId, in_itemCount, in_itemName, dicTemp);

        // The label is built after the base render, so it replaces the count text the base wrote:
        // "x " followed by the display count and the unit from Messages.
        string displayCount = Messages.GetDisplayItemCount( in_itemCount, in_itemType, in_itemId ) + Messages.GetItemUnit( in_itemType, in_itemId, true );
        UtilComponent.SetLabel( this.itemCount,
                               strItemCountX +
                                displayCount
                               );

        PartDetailCellArg arg = SetItemNameData(in_itemType,
                              in_itemName);
        
        // The name cell takes precedence; the mini icon is used only when no cell is assigned.
        if(this.itemNameAndIcon != null){
            this.itemNameAndIcon.SetActive(arg);
        }else if(this.spriteItemMiniIcon != null){
            this.spriteItemMiniIcon.spriteName = ItemData.GetItemIconSprite( in_itemType ).ToString();
        }
    }
    
    public PartDetailCellArg SetItemNameData(int in_itemType, string in_itemName){
        PartDetailCellArg result = new PartDetailCellArg();

        result.colorMainText = GetItemTextColor(in_itemType);
        
        result.isMainTextMarquee = true;
        
        result.scaleMainText   = new Vector3(22f, 22f, 1f);
        result.spriteBgImage   = AtlasUtility.NAME_OF_FRAME_ATLAS_SPRITE._00RCWhiteLineWhiteBg;
        result.posBgImage      = Vector3.zero;
        result.scaleBgImage    = new Vector3(150f, 32f, 1f);
        result.colorBgImage    = ItemData.GetItemColor(in_itemType, false);
        result.spriteIconImage = ItemData.GetItemIconSprite(in_itemType);
        result.posIconImage    = Vector3.zero;
        result.scaleIconImage  = new Vector3(32f, 32f, 1f);
        result.colorIconImage  = Vector4.one;
        
        result.textMain        = in_itemName;
        // Without an icon, the text starts 25 units further left (-70 instead of -45) and its view
        // area is 30 wider (145 instead of 115).
        if(result.spriteIconImage == ItemIconType.NONE){
            result.posMainText = new Vector3(-70f, 0f, 0f);
            result.dataMainTextViewAreaData = new Vector3(145f, 22f, 1f);
        }else{
            result.posMainText = new Vector3(-45f, 0f, 0f);
            result.dataMainTextViewAreaData = new Vector3(115f, 22f, 1f);
        }
        
        return result;
    }
    
    private Color GetItemTextColor(int in_itemType){
        // Types 5 and 13 get white text; type 4 and every other type get the same gray.
        switch(in_itemType){
            case 5:
            case 13:
                return Color.white;
            
            case 4:
                return gameConfig.COLOR_GRAY_TYPE_80;
            
            default:
                return gameConfig.COLOR_GRAY_TYPE_80;
        }
    }
}
