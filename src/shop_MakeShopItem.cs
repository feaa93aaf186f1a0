/*
 * Fills in one shop list entry. setActive stores the item and renames the game object from the
 * index. It shows the name and the price to pay, which is sale_price when sale_flg is set,
 * followed by item_num2. On sale items it shows sale_text in red. Tapping the icon or the buy
 * button sends onPushBuy with the stored item to the object given to setActive.
 */
using UnityEngine;

public class shop_MakeShopItem : common_MakeItemIcon
{
    public ShopItemInfo myShopItem;
    public UILabel item_Name;
    public UILabel item_NeedNum;
    private GameObject called_obj;

    public GameObject sale_icon;

    //ほんとだったら、エラーメッセージ引くのかもしれないけど
    public string item_num2 = string.Empty;
    public string normal_text = string.Empty;
    public string sale_text = string.Empty;
    public UILabel buy_text;

    // Use this for initialization
    public void setActive(int i_num, ShopItemInfo i_item, GameObject i_obj)
    {
        this.myShopItem = i_item;

        base.setActive(i_item.sort_order, i_item.Item);
        string numStr = i_num.ToString();
        // For example, an index of 12 becomes "shopItem00012". Indexes with more than five digits
        // are left unpadded.
        numStr = numStr.PadLeft(5, '0');
        base.gameObject.name = "shopItem" + numStr;
        this.called_obj = i_obj;

        this.item_Name.text = i_item.shop_name;
        
        int item_price = i_item.price;
        if (i_item.sale_flg == true)
        {
            item_price = i_item.sale_price;
        }

        this.item_NeedNum.text = item_price + this.item_num2;

        //購入テキスト
        if (this.myShopItem.sale_flg == true)
        {
            this.buy_text.text = this.sale_text;
            // Only the sale branch sets a colour. The normal branch leaves whatever colour the
            // label already has.
            this.buy_text.color = Color.red;
        }
        else
        {
            this.buy_text.text = this.normal_text;
        }
    }

    private void Update()
    {
        this.checkCallDetail();
    }

    //----------------------------------------------
    //button releated.
    //----------------------------------------------
    public void onPushItemIcon()
    {
        //Ａｐｐｒｏｖａｌ画面を呼ぶ
        this.called_obj.SendMessage("onPushBuy", this.myShopItem);

    }

    /// <summary>
    /// called_obj is only assigned in setActive, so a tap before setActive throws a null reference.
    /// </summary>
    public void onPushBuy()
    {
        //Ａｐｐｒｏｖａｌ画面を呼ぶ
        this.called_obj.SendMessage("onPushBuy", this.myShopItem);
    }
}
