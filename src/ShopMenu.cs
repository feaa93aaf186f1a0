/*
 * Runs the shop screen: on opening it works out which purchase flows need restoring, opens pending
 * modals one per call, and then loads the shop banner. SetActive either derives the restore flags
 * from saved purchase state or, when started from the title, takes them from its arguments. Both
 * paths meet in EndCheckRestore. CheckOpenModal is handed to the happy-bag and stone modals as
 * their callback, so a later call can open the next pending one. setImageData serves two image
 * requests, the shop banner and the help tutorial image, and getTutorialImageFlg tells them apart.
 */
using System;
using UnityEngine;
public class ShopMenu : common_Controller
{
    const int SHOP_BANNER = 1;
    const int RECORD_SHOP_TUTORIAL = 1;
    const string BUY_STONE_MODAL = "301_BuyStoneModal";
    const string HEART_MAX_MODAL = "302_0HeartAlreadyMaxModal";
    const string HEART_CURE_MODAL = "302_1HeartCureModal";
    const string FRIEND_SPREAD_MODAL = "303_FriendSpreadModal";
    const string BROMIDE_SPREAD_MODAL = "304_BromideSpreadModal";

    private SceneBannerInfo sceneBannerInfo;
    public UITexture bannerTexture;
    private SceneControllerGetSceneBanner getSceneBanner;
    /// <summary>
    /// Set on the first re-fetch of banner data and only ever set to true, so GetSceneBanner asks
    /// the server again at most once when no displayable banner is found.
    /// </summary>
    private bool reGetDataFlg;
    /// <summary>
    /// Chooses what setImageData does with the next downloaded image: true builds the tutorial
    /// modal and false fills bannerTexture. Each request sets it just before calling getImageData.
    /// </summary>
    private bool getTutorialImageFlg;

    /// <summary>
    /// Pending modal requests consumed by CheckOpenModal, which clears each flag before opening its
    /// modal so no request is served twice.
    /// </summary>
    private bool isOpenPurchaseHappybag;
    private bool isOpenPurchaseStone;
    private bool isOpenRecordShop;
    private bool isStartFromTitle;

    private Action callbackOpenRecordShop;
    private Action callbackOpenBuyMelodycyan;

    private GameObject makeObject;

    public GameObject recordShopButton;
    /// <summary>
    /// recordShopButton is reactivated on every call. From the title, the caller's purchase flags
    /// are used as given; otherwise they are recomputed from saved state and the passed purchase
    /// flags are ignored.
    /// </summary>
    public void SetActive(bool in_isOpenRecordShop, bool in_isOpenPurchaseStone, bool in_isOpenPurchaseHappybag,Action callbackOpenRecordShop,Action callbackOpenBuyMelodycyan, bool in_isStartFromTitle=false)
    {
        this.callbackOpenRecordShop = callbackOpenRecordShop;
        this.callbackOpenBuyMelodycyan = callbackOpenBuyMelodycyan;
        isOpenRecordShop = in_isOpenRecordShop;
        isStartFromTitle = in_isStartFromTitle;
        recordShopButton.SetActive(true);
        if(!isStartFromTitle)
        {
            CheckRestore(EndCheckRestore);
        }
        else
        {
            EndCheckRestore(in_isOpenPurchaseStone, in_isOpenPurchaseHappybag);
        }
    }

    /// <summary>
    /// For each purchase kind, the status saved in PlayerPrefs (0 when the key is absent) is turned
    /// into a buy state and checked, and a saved receipt also counts, so either signal sets the
    /// flag. The callback runs before this method returns.
    /// </summary>
    private void CheckRestore(Action<bool,bool> callbackCheckRestore)
    {
        var SUCCESS = true;

        var isRestoreMelodycyan =false;
        var isRestoreHappyBag =false;


        var stateSpecialProduct = PlayerPrefs.GetInt("PurchaseStatusSpecialProduct", 0);
        var checkStatusProduct = BuyItemBase.GetBuyState(stateSpecialProduct);
        isRestoreHappyBag = BuyItemBase.CheckRestore(checkStatusProduct) || BuySpecialProduct.CheckReceiptSaved() == SUCCESS;

        var state = PlayerPrefs.GetInt("PurchaseStatus", 0);
        var checkStatus = BuyItemBase.GetBuyState(state);
        isRestoreMelodycyan = BuyItemBase.CheckRestore(checkStatus) || BuyMelodycyan.CheckReceiptSaved() == SUCCESS;
        if(callbackCheckRestore != null)
        {
            callbackCheckRestore(isRestoreMelodycyan, isRestoreHappyBag);
        }
    }

    /// <summary>
    /// Turns the restore results into pending modal flags and opens the first pending modal before
    /// starting the banner request.
    /// </summary>
    private void EndCheckRestore(bool isRestoreMelodycyan,bool isRestoreHappybag)
    {
        //ストーンの復旧を確認
        isOpenPurchaseStone = isRestoreMelodycyan;
        //ハッピーバックの復旧を確認
        isOpenPurchaseHappybag = isRestoreHappybag;

        CheckOpenModal();

        GetSceneBanner();

    }

    /// <summary>
    /// Opens only the highest-priority pending modal: happy bag, then stone, then record shop.
    /// Example: with happy bag and stone both pending, this call opens the happy bag, and the stone
    /// modal opens on the next call, such as through the callback given to the happy-bag modal.
    /// </summary>
    private void CheckOpenModal()
    {
        if (isOpenPurchaseHappybag == true)
        {
            isOpenPurchaseHappybag = false;
            CreateHappyBagModal();
        }
        else if (isOpenPurchaseStone == true)
        {
            isOpenPurchaseStone = false;
            OnOpenBuyMelostoneModal();
        }
        else if (isOpenRecordShop == true)
        {
            isOpenRecordShop = false;
            OnPushRecordShop();
        }
    }

    //シーンバナー

    private void GetSceneBanner()
    {
        Debug.Log("GetSceneBanner");
        sceneBannerInfo = SceneBannerData.GetSceneBanner(ScreenID.SHOP, SHOP_BANNER);
        if (sceneBannerInfo != null && sceneBannerInfo.IsDisplay())
        {
            if (bannerTexture != null && sceneBannerInfo.url.Length > 0)
            {
                this.getTutorialImageFlg = false;
                this.getImageData("Images/Various/", sceneBannerInfo.url, sceneBannerInfo.version_id);
            }
        }
        else if (reGetDataFlg == false)
        {
            ReGetSceneBannerData();
        }
    }

    /// <summary>
    /// Completion handler for getImageData. A tutorial image is wrapped in a one-element array and
    /// shown in a new tutorial modal. Otherwise the image becomes the banner, which is shown and
    /// resized to the texture.
    /// </summary>
    public override void setImageData(Texture2D img)
    {
        if (getTutorialImageFlg)
        {
            Texture2D[] images = new Texture2D[1];
            images[0] = img;
            GameObject obj = InstantiateObjects("Prefabs/TutrialItems/", "TutorialModal_Event", ObjectManager.Instance.MainAnchor);
            var partyLogTutorialController = obj.GetComponent<ReleaseEventTutorialController>();
            partyLogTutorialController.setActive(null, images);
        }
        else
        {
            bannerTexture.gameObject.SetActive(true);
            bannerTexture.mainTexture = img;
            bannerTexture.MakePixelPerfect();
        }

    }

    /// <summary>
    /// A NONE process type ignores the tap even before expiry is checked. An expired banner shows a
    /// notice whose OK re-fetches banner data. OTHER goes to the record shop callback and MODAL
    /// opens the happy-bag modal.
    /// </summary>
    private void OnPushBanner()
    {
        if (sceneBannerInfo.GetProcessType() == SceneBannerInfo.ProcessType.NONE)
        {
            return;
        }
        if (sceneBannerInfo.IsDisplay() == false)
        {
            popOKWindow("こちらのキャンペーンは終了しました。", ReGetSceneBannerData);
            return;
        }
        //記録の店  
        if (sceneBannerInfo.GetProcessType() == SceneBannerInfo.ProcessType.OTHER)
        {
            this.OnPushRecordShop();
        }

        //ハッピーバッグモーダル表示
        else if (sceneBannerInfo.GetProcessType() == SceneBannerInfo.ProcessType.MODAL)
        {
            this.CreateHappyBagModal();
        }
    }

    /// <summary>
    /// Hides the current banner and requests fresh banner data with GetSceneBanner as the
    /// completion callback. The helper component is created on first use and reused afterwards.
    /// </summary>
    public void ReGetSceneBannerData()
    {
        reGetDataFlg = true;
        bannerTexture.gameObject.SetActive(false);

        if (getSceneBanner == null)
        {
            GameObject obj = new GameObject("getSceneBanner");
            getSceneBanner = obj.AddComponent<SceneControllerGetSceneBanner>();
        }
        getSceneBanner.GetSceneBannerData(GetSceneBanner);
    }

    //ハッピーバッグ

    private void CreateHappyBagModal()
    {
        GameObject happyBagModal = InstantiateObjects("Prefabs/3_ShopItems/HappyBag/", "HappyBagModal", this.gameObject);
        var happyBagController = happyBagModal.GetComponent<CreateHappyBagModal>();
        happyBagController.SetActive(CheckOpenModal);
    }

    //ヘルプ

    private void OnHelpButton()
    {
        if (!ObjectManager.Instance.sceneCon.modalApearing)
        {
            GetTutorialImage();
        }
    }

    /// <summary>
    /// Takes the help image from the PARTYLOG entry with id RECORD_SHOP_TUTORIAL and does nothing
    /// if the entry is missing or its url is empty. The flag makes setImageData build the tutorial
    /// modal instead of replacing the banner.
    /// </summary>
    private void GetTutorialImage()
    {
        SceneBannerInfo bannerInfo = null;
        bannerInfo = SceneBannerData.GetSceneBanner(ScreenID.PARTYLOG, RECORD_SHOP_TUTORIAL);
        if (bannerInfo != null && bannerInfo.url.Length > 0)
        {
            this.getTutorialImageFlg = true;
            this.getImageData("Images/Various/", bannerInfo.url, bannerInfo.version_id);
        }
    }

    //ストーン

    private void OnPushBuyMelostone()
    {
        if(callbackOpenBuyMelodycyan != null)
        {
            callbackOpenBuyMelodycyan();
        }
    }

    //ストーン購入モーダル
    private void OnOpenBuyMelostoneModal()
    {
        GameObject obj = this.InstantiateObjects("Prefabs/C_CommonItems/modal/", "31_MagicStone", ObjectManager.Instance.MainAnchor);
        var btModal = obj.GetComponent<StoneModal>();
        btModal.SetActive(FinishBuyStone, null,CheckOpenModal);
    }

	//ハートを回復
	private void OnPushStamina()
    {
        // At or above maximum stamina the already-max modal opens with SetActive(false); below it
        // the cure modal opens with SetActive(true). makeObject keeps only the most recently
        // created shop modal.
        if (UserData.stamina >= UserData.stamina_max)
        {
            makeObject = InstantiateObjects("Prefabs/3_ShopItems/", HEART_MAX_MODAL, this.gameObject);
            var controller = makeObject.GetComponent<HeartCure>();
            controller.SetActive(false);
        }
        else
        {
            makeObject = InstantiateObjects("Prefabs/3_ShopItems/", HEART_CURE_MODAL, this.gameObject);
            var controller = makeObject.GetComponent<HeartCure>();
            controller.SetActive(true);
        }
    }

    private void OnPushFriendSpread()
    {
        makeObject = InstantiateObjects("Prefabs/3_ShopItems/", FRIEND_SPREAD_MODAL, this.gameObject);
        var controller = makeObject.GetComponent<FriendSpreadExpand>();
        controller.SetActive();
    }

    private void OnPushBromideSpread()
    {
        makeObject = InstantiateObjects("Prefabs/3_ShopItems/", BROMIDE_SPREAD_MODAL, this.gameObject);
        var controller = makeObject.GetComponent<BromideSpreadExpand>();
        controller.SetActive();
    }

    //記録の店
    private void OnPushRecordShop()
    {
        if (callbackOpenRecordShop != null)
        {
            callbackOpenRecordShop();
        }
    }

    //独自コールバック

    private void FinishBuyStone()
    {
    }
}
