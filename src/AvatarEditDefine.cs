/// <summary>
/// Groups avatar editing constants: enums for gender, item kind, purchase status and shop filter;
/// relative asset paths for thumbnails, textures and the prefabs of the shop, closet and modal
/// screens; and the three tutorial messages shown while creating an avatar.
/// </summary>
public static class AvatarEditDefine
{
    public enum GENDER_TYPE
    {
        /// <summary>
        /// Values start at 1, so default(GENDER_TYPE), which is 0, matches no member.
        /// </summary>
        MALE = 1,
        FEMALE = 2,
        MIX = 3,
    }
    public enum ITEM_TYPE
    {
        PARTS = 1,
        ITEM = 2,
    }

    public enum PURCHASE_STATUS
    {
        /// <summary>
        /// PERMIT is 0, so an uninitialized PURCHASE_STATUS reads as PERMIT.
        /// </summary>
        PERMIT = 0,
        NO_COIN = 1,
        NO_STONE = 2,
        NO_STORAGE = 3,
        NONE = -1,
    }

    public enum FILTER_INDEX
    {
        /// <summary>
        /// Values skip from 4 to 10 and from 11 to 99, so only these exact numbers cast to a named
        /// member.
        /// </summary>
        ALL = 1,
        NEW = 2,
        SALE = 3,
        LIMIT = 4,
        CUSTOM = 10,
        CUSTOM2 = 11,
        ROOM = 99,
    }

    // サムネイル関係
    public const string AVATAR_EDIT_THUMBNAIL_ITEM = "Images/Avatar/";
    /// <summary>
    /// Directory paths end in a slash so a file name can be appended directly.
    /// </summary>
    public const string AVATAR_EDIT_TEXTURE          = "Images/AvatarEdit/";
    public const string PREFAB_PATH_AVATAR_EDIT      = "Prefabs/AvatarEdit/";
    public const string IMAGE_PATH_AVATAR            = "Avatar/Work/";

    /// <summary>
    /// These three roots are the folders holding the shop, closet and modal prefabs named below.
    /// </summary>
    public const string PREFAB_PATH_AVATAR_EDIT_SHOP_ROOT   = "Prefabs/AvatarEdit/Shop/";
    public const string PREFAB_PATH_AVATAR_EDIT_CLOSET_ROOT = "Prefabs/AvatarEdit/Closet/";
    public const string PREFAB_PATH_AVATAR_EDIT_MODAL       = "Prefabs/AvatarEdit/Modal/";

    // アバター編集関係のプレハブ
    public const string PREFAB_AVATAR_EDIT                  = "Prefabs/AvatarEdit/AvatarEditContent";
    /// <summary>
    /// Each prefab constant is a full path without extension, under one of the roots above.
    /// </summary>
    public const string PREFAB_AVATAREDIT_CATEGORY_TAB      = "Prefabs/AvatarEdit/AvatarEditCategoryTab";
    public const string CLOSET_ITEM_MODAL                   = "Prefabs/AvatarEdit/Closet/AvatarClosetItemModal";
    public const string CLOSET_ITEM_DATA_VIEW               = "Prefabs/AvatarEdit/Closet/AvatarClosetItemDataView";
    public const string SHOP_ITEM_MODAL                     = "Prefabs/AvatarEdit/Shop/AvatarShopItemModal";
    public const string SHOP_ITEM_DATA_VIEW                 = "Prefabs/AvatarEdit/Shop/AvatarShopItemDataView";
    public const string AVATAR_CHANGE_MODAL                 = "Prefabs/AvatarEdit/Shop/AvatarChangeModal";
    public const string AVATAR_CHANGE_DATA_VIEW             = "Prefabs/AvatarEdit/Shop/AvatarChangeDataView";
    public const string AVATAR_CHANGE_PURCHASE_RESULT_MODAL = "Prefabs/AvatarEdit/Shop/AvatarChangePurchaseResult";
    public const string AVATAR_ITEM_PURCHASE_CONFIRM_MODAL  = "Prefabs/AvatarEdit/Shop/ModalAvatarItemPurchaseConfirm";
    public const string AVATAR_ITEM_PURCHASE_CHANGE_MODAL   = "Prefabs/AvatarEdit/Shop/ModalAvatarItemPurchaseChange";

    public const string CLOSET_ITEM_INFORMATION_MODAL       = "Prefabs/AvatarEdit/Modal/ModalClosetAvatarItemInformation";
    public const string CLOSET_ITEM_SELL_MODAL              = "Prefabs/AvatarEdit/Modal/ModalClosetItemSell";
    public const string CLOSET_ITEM_SELL_CONFIRM_MODAL      = "Prefabs/AvatarEdit/Modal/ModalClosetItemSellConfirm";
    public const string AVATAR_SHOP_MENU_MODAL              = "Prefabs/AvatarEdit/Modal/ModalAvatarShopMenu";
    public const string AVATAR_GENDER_SELECT_MODAL          = "Prefabs/AvatarEdit/Modal/ModalAvatarEditSelectGender";

    public const string PURCHASE_AVATAR_ITEM_DATA_VIEW      = "Prefabs/AvatarEdit/Modal/PurchaseAvatarShopItemDataView";
    public const string AVATAR_SHOP_ITEM_INFORMATION_MODAL  = "Prefabs/AvatarEdit/Modal/ModalShopAvatarItemInformation";
    public const string DONE_PURCHASE_AVATAR_ITEM_MODAL     = "Prefabs/AvatarEdit/Modal/ModalAvatarItemDonePurchase";
    public const string AVATAR_CHANGE_CONFIRM_MODAL         = "Prefabs/AvatarEdit/Modal/ModalAvatarChangeConfirm";
    public const string AVATAR_SHOP_ITEM_LIST_MODAL         = "Prefabs/AvatarEdit/Modal/ModalAvatarShopItemList";



    // アバター編集チュートリアル
    public const string TUTORIAL_AVATAR_EDIT_ACTIVE = "あなたの分身となるミューモンの姿を作りましょう\n\nはじめに性別を選んでください。\n\n[FF0000]※一度作成したミューモンの姿は、\n後から変更が可能です。";
    /// <summary>
    /// Tutorial texts break lines with \n and use a [FF0000] tag, which NGUI labels read as a color
    /// change to red for the text that follows.
    /// </summary>
    public const string TUTORIAL_AVATAR_EDIT_SEX = "次に、体の各パーツを選んでください。\n\n【おまかせボタン】をタップすれば、\n自動で各パーツが選ばれます。\n\n[FF0000]※一度作成したミューモンの姿は、\n後から変更が可能です。";
    public const string TUTORIAL_AVATAR_EDIT_AVATAR = "作成したアバターには、\n好きな洋服やアクセサリーなどを\nファッションショップで購入して自由に\n着せかえることができます。";
}
