/*
 * Renders one bonus item row: the item name, the card name with its suffix, and either a standard
 * item icon or, for types 18 and 19, a downloaded room or avatar image.
 */
using UnityEngine;

public class SuperGachaResultGetItemUnit : common_Controller
{
    [SerializeField] ItemIcon item;

    [SerializeField] GameObject objRootRoomItem;

    [SerializeField] UITexture texRoomItem;

    [SerializeField] Transform trRoomItemScaler;

    [SerializeField] UILabel lblItemName;

    [SerializeField] UILabel lblCardName;
    
    public static readonly string PREFAB_SUPER_GACHA_RESULT_GET_ITEM_UNIT = "SuperGachaResultGetItemUnit";

    SuperGachaResultGetItemData data;

    public void Init(SuperGachaResultGetItemData data)
    {
        this.data = data;

        this.lblItemName.text = data.item_name;

        this.lblCardName.text = data.card_name + data.endOfSentence;

        // Any type other than 18 or 19 uses the shared icon and hides the image root.
        if (data.item_type.Equals(18) == false &&
            data.item_type.Equals(19) == false)
        {
            this.objRootRoomItem.SetActive(false);

            item.SetActive(data.item_type, data.item_id, data.item_num, data.item_name);

            return;
        }

        //部屋家具アイテム、ファッションアイテムとして使う画像を表示
        this.objRootRoomItem.SetActive(true);

        var path = string.Empty;

        if (data.item_type.Equals(18))
        {
            path = "Images/Room/";
        }

        if (data.item_type.Equals(19))
        {
            path = "Images/Avatar/";
        }

        getImageData(path, data.item_id.ToString() + ".png");
    }

    public override void setImageData(Texture2D img)
    {
        texRoomItem.mainTexture = img;

        // MakePixelPerfect sizes the widget to the texture before SetRoomItemScale shrinks it;
        // only room items (type 18) are rescaled.
        texRoomItem.MakePixelPerfect();

        if (data.item_type.Equals(18))
        {
            this.SetRoomItemScale();
        }
    }

    /// <summary>
    /// Textures narrower than 300 px are scaled by 0.5 and others by 0.35; a 256 px texture ends at
    /// 128, a 400 px one at 140.
    /// </summary>
    void SetRoomItemScale()
    {
        var width = this.texRoomItem.mainTexture.width;
        
        float scale;

        if (width < 300)
        {
            scale = 0.5f;
        }
        else
        {
            scale = 0.35f;
        }

        this.trRoomItemScaler.localScale = new Vector3(scale, scale, scale);
    }
}
