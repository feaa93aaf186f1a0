/*
 * Shows an item as an atlas sprite, a bromide card or a loaded texture, chosen by item type. The
 * overloads taking EventGift, ItemData, RewardInfo or GiftInfo reduce each record to type, id,
 * count, name and an option dictionary, and all of them end in the four-argument SetActive. That
 * method caches the values and, if the shared atlas in gameConfig.ItemAtlas is missing, requests
 * its asset bundle and stops; setAssetsData resumes once the bundle arrives. setItemIcon then
 * chooses the display kind, fills it, toggles the child objects, writes the labels and tints the
 * optional widgets.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemIcon : common_Controller
{
	/// <summary>
	/// IconsAtlasFile is the bundle requested when gameConfig.ItemAtlas is null. IconsAtlasName is
	/// the asset loaded from it, whose UIAtlas becomes the shared atlas.
	/// </summary>
	public const string IconsAtlasFile = "itematlas.unity3d";
	public const string IconsAtlasName = "ItemAtlas";

	private const string ITEM_IMG_HEAD_TEXT = "item_";

	/// <summary>
	/// Keys of the option dictionary, used as strings through ToString(): item_scale holds an
	/// IconOption, master holds a dictionary a CardInfo is built from, and card_info holds a ready
	/// CardInfo.
	/// </summary>
	public enum customOptionKeys{
		item_scale,
		master,
		card_info,
	}
	/// <summary>
	/// setItemIcon uses the option once and then resets it to none. mini switches to the sprite
	/// name with "_s" appended, and mpp_off skips MakePixelPerfect. Because the field is
	/// serialized, an inspector value applies to the first render.
	/// </summary>
	public enum IconOption{
		none,
		mini,
		mpp_off,
	}
	public enum GIFT_ITEM_TYPE{
		CARD,	//ブロマイド
		ITEM,	//アイテム
		EPISODE,//エピソード
		TEXTURE,//テクスチャ（部屋インテリア、アバター）
	}
	private GIFT_ITEM_TYPE giftItemType;

	public GameObject spriteRoot;
	public UISprite itemSprite;
	public BromideMakeCardOne itemCard;
	public GameObject episodeRoot;
	public UILabel itemCount;
	public UILabel itemName;
	public UILabel itemEpisodeName;
	public GameObject objEpisodeButton;
	private Dictionary<string, object> dicOption;

	[SerializeField]
	private IconOption iconOption;
	[SerializeField]
	private UITexture itemTexture;
	[SerializeField]
	private GameObject textureScale;
	[SerializeField]
	private UIWidget wgtItemBgColor;
	[SerializeField]
	private UIWidget wgtItemTextColor;
	
	/// <summary>
	/// Cached so that setAssetsData can finish or repeat the last request after the atlas bundle
	/// arrives.
	/// </summary>
	private int _itemType;
	public int itemType {
		get { return _itemType; }
	}
	private int _itemId;
	public int itemId {
		get { return _itemId; }
	}
	private int _iconItemCount;
	private string _iconItemName;

    /// <summary>
    /// When any component is nonzero, Start renders type x, id y and count z without a caller.
    /// </summary>
    [SerializeField] [Header("[item_type][item_id][item_count]を設定")]
    Vector3 defaultSetItemParam;

	public void Start(){
        if(defaultSetItemParam.x != 0 ||
           defaultSetItemParam.y != 0 ||
           defaultSetItemParam.z != 0)
        {
            // For types 13, 4 and 5 the id is replaced by the last key enumerated from that type's
            // master table, so the inspector id has no effect for them.
            if ((int)defaultSetItemParam.x == 13 ||
                (int)defaultSetItemParam.x == 4 ||
               (int)defaultSetItemParam.x == 5)
            {
                foreach (int key in Cache.mst.item[(int)defaultSetItemParam.x].Keys)
                {
                    defaultSetItemParam.y = key;
                }
            }

            string item_name = Cache.mst.item[(int)defaultSetItemParam.x][(int)defaultSetItemParam.y].item_name;
            this.SetActive((int)defaultSetItemParam.x, (int)defaultSetItemParam.y, (int)defaultSetItemParam.z, item_name);
        }
    }

	/// <summary>
	/// 表示設定
	/// </summary>
	/// <param name="in_eventGift">In_event gift.</param>
	public void SetActive(EventGift in_eventGift)
	{
		Dictionary<string, object> dicTemp = new Dictionary<string, object>();
		// For a music sheet the card goes into the options under card_info and the name comes from
		// the card. This overload writes that name back into the EventGift's own name field.
		if(in_eventGift.itemType == (int)MstItemData.ITEM_TYPE.MUSIC_SHEET){
			dicTemp.Add( customOptionKeys.card_info.ToString(), in_eventGift.getCardInfo.myCard );
			in_eventGift.name = in_eventGift.getCardInfo.myCard.name;
		}
		SetActive(in_eventGift.itemType, in_eventGift.itemId, in_eventGift.itemCount, in_eventGift.name, dicTemp );
    }
	
	/// <summary>
	/// 表示設定
	/// </summary>
	/// <param name="in_itemData">In_item data.</param>
	public void SetActive(ItemData in_itemData )
	{
		// Same pattern as the EventGift overload, but the name is changed only in a local copy.
		Dictionary<string, object> dicTemp = new Dictionary<string, object>();
		string name = in_itemData.item_name;
		if(in_itemData.item_type == (int)MstItemData.ITEM_TYPE.MUSIC_SHEET){
			dicTemp.Add( customOptionKeys.card_info.ToString(), in_itemData.cardInfo );
			name = in_itemData.cardInfo.name;
		}
		SetActive(in_itemData.item_type, in_itemData.item_id, in_itemData.item_count, name, dicTemp );
	}

	/// <summary>
	/// 表示設定
	/// </summary>
	/// <param name="in_rewardInfo">In_reward info.</param>
	public void SetActive(RewardInfo in_rewardInfo ){
		
		Dictionary<string, object> dicTemp = new Dictionary<string, object>();
		string name = in_rewardInfo.giftName;
		if(in_rewardInfo.giftItemType == (int)MstItemData.ITEM_TYPE.MUSIC_SHEET){
			dicTemp.Add( customOptionKeys.card_info.ToString(), in_rewardInfo.giftCard.myCard );
			name = in_rewardInfo.giftCard.myCard.name;
		}
		SetActive(in_rewardInfo.giftItemType, in_rewardInfo.giftItemID, in_rewardInfo.giftItemCount, name, dicTemp );
    }
	
	/// <summary>
	/// 表示設定
	/// </summary>
	/// <param name="in_giftInfo">In_gift info.</param>
	public void SetActive(GiftInfo in_giftInfo ){
		
		Dictionary<string, object> dicTemp = new Dictionary<string, object>();
		string name = in_giftInfo.giftName;
		if(in_giftInfo.giftItemType == (int)MstItemData.ITEM_TYPE.MUSIC_SHEET){
			dicTemp.Add( customOptionKeys.card_info.ToString(), in_giftInfo.giftCard.myCard );
			name = in_giftInfo.giftCard.myCard.name;
		}
		SetActive(in_giftInfo.giftItemType, in_giftInfo.giftItemID, in_giftInfo.giftItemCount, name, dicTemp );
    }
	
	/// <summary>
	/// オプションを指定して表示設定
	/// </summary>
	/// <param name="item_type">Item_type.</param>
	/// <param name="item_id">Item_id.</param>
	/// <param name="item_count">Item_count.</param>
	/// <param name="item_name">Item_name.</param>
	/// <param name="customOption">Custom option.</param>
	public void SetActive(int item_type, int item_id, int item_count, string item_name, Dictionary<string, object> customOption )
    {
		// The dictionary is kept for setItemIcon, which reads master or card_info from it for
		// music sheets. An item_scale entry must hold an IconOption, or the unboxing cast throws.
		dicOption = customOption;
		if(dicOption.ContainsKey( customOptionKeys.item_scale.ToString() ))
		{
			IconOption in_iconOption = (IconOption)dicOption[ customOptionKeys.item_scale.ToString()];
			SetActive (item_type, item_id, item_count, item_name, in_iconOption );
		}
		else
		{
			SetActive (item_type, item_id, item_count, item_name );
		}
    }

	public void SetActive(int item_type, int item_id, int item_count, string item_name, IconOption in_iconOption ){
		
		// The field is cleared by setItemIcon after use, so the option affects only this one
		// render.
		iconOption = in_iconOption;
		SetActive (item_type, item_id, item_count, item_name );
	}

	/// <summary>
	/// アイテムタイプ毎にアイコン表示
	/// </summary>
	/// <param name="item_type">アイテムタイプ</param>
	/// <param name="item_id">アイテムID</param>
	/// <param name="item_count">アイテム数</param>
	/// <param name="item_name">アイテム名称</param>
	public void SetActive(int item_type, int item_id, int item_count, string item_name)
    {
		// The values are stored before the atlas check so that the deferred path can replay them.
		_itemType = item_type;
		_itemId = item_id;
		_iconItemCount = item_count;
		_iconItemName = item_name;

		// When the shared atlas is not loaded yet, the bundle is requested and this call returns
		// without drawing anything; setAssetsData completes the render.
		if (gameConfig.ItemAtlas == null)
		{
			getAssetsData("asset_bundles/u5_3/android/other_items/", IconsAtlasFile, OptionData.i_version);
			return ;
		}
		setItemIcon (string.Empty);
    }

    /// <summary>
    /// asset_bundle取得後の処理
    /// </summary>
    /// <param name="i_asset"></param>
    public override void setAssetsData(AssetBundle i_asset)
    {
		// On success the loaded prefab's UIAtlas is stored in gameConfig for every icon to use. On
		// a null bundle, SetActive runs again with the cached values, which requests the bundle
		// once more.
		if (i_asset != null) {
			GameObject prefab = i_asset.LoadAsset (IconsAtlasName)as GameObject;
			gameConfig.ItemAtlas = prefab.GetComponent<UIAtlas> ();

			setItemIcon (string.Empty);
		} else {
			SetActive(_itemType, _itemId, _iconItemCount, _iconItemName);
		}
    }

	private void setItemIcon(string thumbPath)
	{
		if (itemSprite != null)
		{
			// Every render reassigns the atlas and sets shaders on both the atlas material and the
			// sprite material.
			itemSprite.atlas = gameConfig.ItemAtlas;
			itemSprite.atlas.spriteMaterial.shader = (Shader)Resources.Load("Shader/TransparentColored");
			itemSprite.material.shader = Shader.Find("Unlit/Premultiplied Colored");
		}

        // Types 1, 3, 4, 5, 13 to 17, 21 and 23, and any type not matched below, render as an
        // atlas sprite. Music sheets render as a card, and room interiors and avatar decorations
        // render as a loaded texture.
        switch (_itemType)
        {
            case 13:
            case 14:
            case 15:
            case 16:
            case 17:
            case 21:
            case 23:
            case 1:
            case 3:
            case 4:
            case 5:

                giftItemType = GIFT_ITEM_TYPE.ITEM;

			    if (itemSprite != null)
			    {   
				    itemSprite.spriteName = GetSpriteName(_itemId, _itemType);
				    // A mini request appends "_s", so "item_123" becomes "item_123_s", and clears
				    // the option. mpp_off keeps the current size and also clears the option.
				    if (iconOption == IconOption.mini)
				    {
					    itemSprite.spriteName += "_s";
					    iconOption = IconOption.none;
					    itemSprite.MakePixelPerfect();
				    }
				    else if (iconOption == IconOption.mpp_off)
				    {
					    iconOption = IconOption.none; 
				    }
				    else
				    {
					    itemSprite.MakePixelPerfect();
				    }
			    }
                break;
            case (int)MstItemData.ITEM_TYPE.MUSIC_SHEET:

				    giftItemType = GIFT_ITEM_TYPE.CARD;
                // For music sheets, mini takes precedence over the card view even when itemCard is
                // set. Otherwise the card is used when present, and the sprite is the fallback.
                if (iconOption == IconOption.mini)
                {
                    itemSprite.spriteName = GetSpriteName(_itemId, _itemType);
                    itemSprite.spriteName += "_s";
                    iconOption = IconOption.none;
				    itemSprite.MakePixelPerfect();
                }
			    else if (itemCard != null)
			    {	
				    CardInfo cardInfo;
				    Dictionary<string, object> dicMaster = new Dictionary<string, object>();
				    if (dicOption != null)
				    {
					    // The CardInfo comes from the first source found: a master dictionary in
					    // the options, then a card_info object, then a bare CardInfo holding only
					    // the id and name.
					    if (Utility.CheckAndGetDictinaryData( dicOption, customOptionKeys.master.ToString(), out dicMaster, false))
					    {
						    cardInfo = new CardInfo(dicMaster);
					    }
					    else if(dicOption.ContainsKey( customOptionKeys.card_info.ToString() ))
						{
							cardInfo = dicOption[customOptionKeys.card_info.ToString()] as CardInfo;
						}
					    else
					    {
						    cardInfo = new CardInfo();
						    cardInfo.card_id = _itemId;
						    cardInfo.name = _iconItemName;
						}
				    }
				    else
				    {
					    cardInfo = new CardInfo();
					    cardInfo.card_id = _itemId;
					    cardInfo.name = _iconItemName;
					}

					// tapDispModal is cleared before setActive is called with index 0 and this
					// GameObject.
					itemCard.tapDispModal = false;
					itemCard.setActive(cardInfo, 0, base.gameObject);
			    }
                else if (itemSprite != null)
                {
                    itemSprite.spriteName = GetSpriteName(_itemId, _itemType);
                    if (iconOption == IconOption.mini)
                    {
                        itemSprite.spriteName += "_s";
                        iconOption = IconOption.none;
                        itemSprite.MakePixelPerfect();
                    }
                    else if (iconOption == IconOption.mpp_off)
                    {
                        iconOption = IconOption.none;
                    }
                    else
                    {
                        itemSprite.MakePixelPerfect();
                    }
                }
			    break;

            case (int)MstItemData.ITEM_TYPE.ROOM_INTERIOR:

				    giftItemType = GIFT_ITEM_TYPE.TEXTURE;
				    // The image name is the id plus ".png": id 42 requests "42.png" under
				    // "Images/Room/". The setImageData override below shows a received texture and
				    // scales it.
				    thumbPath = "Images/Room/";
				    getImageData(thumbPath, _itemId.ToString() + ".png");
				    break;

            case (int)MstItemData.ITEM_TYPE.AVATAR_DECORATIONS:

				    giftItemType = GIFT_ITEM_TYPE.TEXTURE;
				    thumbPath = "Images/Avatar/";
				    getImageData(thumbPath, _itemId.ToString() + ".png");
				    break;
			    
            default:
				    giftItemType = GIFT_ITEM_TYPE.ITEM;

				    if (itemSprite != null)
				    {
					    itemSprite.spriteName = GetSpriteName(_itemId,_itemType);
					    if (iconOption == IconOption.mini)
					    {
						    itemSprite.spriteName += "_s";
						    iconOption = IconOption.none;
						    itemSprite.MakePixelPerfect();
					    }
					    else if (iconOption == IconOption.mpp_off)
					    {
						    iconOption = IconOption.none; 
					    }else
					    {
						    itemSprite.MakePixelPerfect();
					    }
				    }
                    break;
            }

			// Runs for every type after the switch. Child visibility and labels follow
			// giftItemType, then the optional widgets are tinted by ItemData.GetItemColor, with
			// true passed for the text widget and false for the background widget.
			SetActiveGiftItem(giftItemType);
			SetItemText(giftItemType, _iconItemName, _iconItemCount);

		if(wgtItemBgColor != null){
			wgtItemBgColor.color = ItemData.GetItemColor(_itemType, false );
		}
		if(wgtItemTextColor != null){
			wgtItemTextColor.color = ItemData.GetItemColor(_itemType, true);
		}
    }

	private void SetActiveGiftItem(GIFT_ITEM_TYPE in_giftItemType)
	{
		// ITEM and EPISODE show the sprite, CARD shows the card, and TEXTURE shows the texture
		// under spriteRoot. episodeRoot is hidden in every case, and CARD leaves itemSprite's own
		// active flag unchanged.
		switch(in_giftItemType){
			case GIFT_ITEM_TYPE.ITEM:
				{	
					if(spriteRoot != null){
						spriteRoot.gameObject.SetActive(true);
					}

					if(itemSprite != null)
					{
						itemSprite.gameObject.SetActive(true);
					}

					if(itemCard != null)
					{
						itemCard.gameObject.SetActive(false);
					}

					if(episodeRoot != null)
					{
						episodeRoot.gameObject.SetActive(false);
					}

					if(itemTexture != null)
					{
						itemTexture.gameObject.SetActive(false);
					}
				}
				break;
			case GIFT_ITEM_TYPE.CARD:
				{
					if(spriteRoot != null){
						spriteRoot.gameObject.SetActive(false);
					}
				
					if(itemCard != null)
					{
						itemCard.gameObject.SetActive(true);
					}
					
					if(episodeRoot != null)
					{
						episodeRoot.gameObject.SetActive(false);
					}
					
					if(itemTexture != null)
					{
						itemTexture.gameObject.SetActive(false);
					}
				}
				break;
				
			case GIFT_ITEM_TYPE.EPISODE:
				{	
					if(spriteRoot != null){
						spriteRoot.gameObject.SetActive(true);
					}
					
					if(itemSprite != null)
					{
						itemSprite.gameObject.SetActive(true);
					}
					
					if(itemCard != null)
					{
						itemCard.gameObject.SetActive(false);
					}
					
					if(episodeRoot != null)
					{
						episodeRoot.gameObject.SetActive(false);
					}
					
					if(itemTexture != null)
					{
						itemTexture.gameObject.SetActive(false);
					}
				}
				break;
				
			case GIFT_ITEM_TYPE.TEXTURE:
				{	
					if(spriteRoot != null){
						spriteRoot.gameObject.SetActive(true);
					}
					
					if(itemSprite != null)
					{
						itemSprite.gameObject.SetActive(false);
					}
					
					if(itemCard != null)
					{
						itemCard.gameObject.SetActive(false);
					}
					
					if(episodeRoot != null)
					{
						episodeRoot.gameObject.SetActive(false);
					}
					
					if(itemTexture != null)
					{
						itemTexture.gameObject.SetActive(true);
					}
				}
				break;
		}
	}

	/// <summary>
	/// Hides every display part. itemSprite's own active flag is not changed; only its root
	/// spriteRoot is hidden.
	/// </summary>
	public void ResetItemIcon(){
		if(spriteRoot != null){
			spriteRoot.gameObject.SetActive(false);
		}
		
		if(itemCard != null)
		{
			itemCard.gameObject.SetActive(false);
		}
		
		if(episodeRoot != null)
		{
			episodeRoot.gameObject.SetActive(false);
		}
		
		if(itemTexture != null)
		{
			itemTexture.gameObject.SetActive(false);
		}
	}
					
	private void SetItemText(GIFT_ITEM_TYPE in_giftItemType, string in_itemName, int in_itemCount = 0){
		if (itemCount != null){
			// All labels are cleared and the episode button is hidden first, so nothing from the
			// previous item remains when this icon is reused.
			itemCount.text = string.Empty;
		}
		if (itemName != null){
			itemName.text = string.Empty;
		}
		if (itemEpisodeName != null){
			itemEpisodeName.text = string.Empty;
		}
		if(objEpisodeButton != null){
			objEpisodeButton.SetActive(false);
		}
		
		switch(in_giftItemType){
				case GIFT_ITEM_TYPE.CARD:
				case GIFT_ITEM_TYPE.ITEM:
				case GIFT_ITEM_TYPE.TEXTURE:
					// A zero count leaves the count label empty. Any other count, such as 5, is
					// formatted with the format string that ItemData.GetToStringCustom returns for
					// the type.
					if (itemCount != null && in_itemCount != 0){
						itemCount.text = in_itemCount.ToString(ItemData.GetToStringCustom(itemType));
					}
					if (itemName != null){
						itemName.text = in_itemName;
					}
					break;
				
				case GIFT_ITEM_TYPE.EPISODE:
					
					if(itemName != null){
						// Episode names are framed with 『』, and the count is shown even when it is
						// zero.
						itemName.text = "『" + in_itemName + "』";
					}
					
					if(itemEpisodeName != null){
						itemEpisodeName.text = "『" + in_itemName + "』";
					}
					
					if(objEpisodeButton != null){
						objEpisodeButton.SetActive(true);
					}
					
					if (itemCount != null){
						itemCount.text = in_itemCount.ToString(ItemData.GetToStringCustom(itemType));
					}
					break;
		}
	}
	
	
	void OnEpisodeButton(){				
		// イベントエピソード表示
		SelectStageData.nextDispMenu = SelectStageData.DISP_MENU.EPISODE_EVENT;
		OtoGameLauncher.Instance.StageResult = null;
		UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("Scene_MainMenu");
	}
	
	/// <summary>
	/// アイテムのマスタデータを取得する
	/// </summary>
	/// <returns>マスタのアイテム情報（テクスチャ名称を含む）</returns>
	/// <param name="in_itemId">In_item identifier.</param>
	/// <param name="in_itemType">In_item type.</param>
	public static MstItemData GetItemMstData(int in_itemId, int in_itemType){
		// Falls back in two steps: an unknown id returns the first entry enumerated for that type,
		// and an unknown type returns a new empty MstItemData.
		if ( Cache.mst.item.ContainsKey(in_itemType))
        {
			if ( Cache.mst.item[in_itemType].ContainsKey( in_itemId ))
			{
				return Cache.mst.item[in_itemType][in_itemId];
			}else
			{
				foreach(int key in Cache.mst.item[in_itemType].Keys) 
				{
					return Cache.mst.item[in_itemType][key];
				}
				
			}	
        }
		return new MstItemData();
	}
	
	/// <summary>
	/// アイテムの画像名を取得する
	/// </summary>
	/// <returns>アイテム画像名</returns>
	/// <param name="item_id">Item_id.</param>
	/// <param name="item_type">Item_type.</param>
	public static string GetSpriteName(int item_id, int item_type)
	{
		// Unknown types and empty item_img values give the default name "item_00000".
		if ( !Cache.mst.item.ContainsKey(item_type) )
        {
			return "item_00000";
		}

        switch (item_type)
        {
            // Types 4, 5, 13 and 16 ignore item_id. The first enumerated entry of the type decides
            // the name, and an empty table gives the default.
            case 4:
            case 5:
            case 13:
            case 16:
                foreach (int key in Cache.mst.item[item_type].Keys)
                {
                    if (!string.IsNullOrEmpty(Cache.mst.item[item_type][key].item_img))
                    {
                        return Cache.mst.item[item_type][key].item_img;
                    }
                    else
                    {
                        return "item_00000";
                    }
                }
                return "item_00000";
            case (int)MstItemData.ITEM_TYPE.MUSIC_SHEET:
                // Music sheets build the name from the id without a master lookup, so id 123 gives
                // "item_123".
                return ITEM_IMG_HEAD_TEXT + item_id;
            default:
                if (Cache.mst.item[item_type].ContainsKey(item_id))
                {
                    if (!string.IsNullOrEmpty(Cache.mst.item[item_type][item_id].item_img))
                    {
                        return Cache.mst.item[item_type][item_id].item_img;
                    }
                    else
                    {
                        return "item_00000";
                    }
                }
                return "item_00000";
        }
	}

	/// <summary>
	/// テクスチャ生成
	/// </summary>
	/// <param name="img">イメージ</param>
	public override void setImageData(Texture2D img)
	{
		// Shows the texture in place of the sprite, using the full texture area (uvRect 0 to 1) at
		// native pixel size. Room interior and avatar decoration textures are then scaled to 0.6
		// through textureScale.
		if (itemSprite != null)
		{
			itemSprite.gameObject.SetActive(false);
		}

		if(itemTexture != null)
		{
			itemTexture.gameObject.SetActive(true);
			itemTexture.mainTexture = img;
			itemTexture.uvRect = new Rect(0f,0f,1f,1f);
			itemTexture.MakePixelPerfect();
		}
		
		if(textureScale != null)
		{
			textureScale.SetActive(true);
			if(itemType == (int)MstItemData.ITEM_TYPE.ROOM_INTERIOR || itemType == (int)MstItemData.ITEM_TYPE.AVATAR_DECORATIONS)
			{
				textureScale.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
			}
		}
	}
}
