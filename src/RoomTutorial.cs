/*
 * Runs the room screen's tutorial through popups and a highlight mask, and does nothing unless
 * UserData.isTutorial is set. After Init stores the room context, SetActive points the player at
 * the shop button. OnShopModal, WaitShopModal and CreateMaskTabButton then leave a single category
 * tab usable and send its press back through OnPushSelectShopTag. Choosing a category destroys the
 * mask. DecideRoomItem then starts a chain in which each popup's OK callback opens the next step
 * (storage, then effects, then visiting) until EndTutorial reports the step finished. Every step
 * shares one lazily built mask, so a later step may rebuild it after it was destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

public class RoomTutorial : common_Controller
{
    /// <summary>
    /// Set by Init and read by every step that highlights side-menu buttons or closes the selecter,
    /// so Init must run before SetActive.
    /// </summary>
    private RoomContext context;
    [SerializeField]
    private Transform modalParent;
    public GameObject forcusCollider;
    public TweenAlpha forcusBackground;
    const float focusAlpha = 0.5f;

    /// <summary>
    /// Key of the only category tab the player may open during the tutorial; WaitShopModal compares
    /// it with the keys from GetCategoryTab.
    /// </summary>
    const int TUTORIAL_TAB_INDEX = 11;
    /// <summary>
    /// Filled by WaitShopModal and used by OnPushSelectShopTag to pass the masked button's press on
    /// to the real tab.
    /// </summary>
    private RoomModalCategoryTabDataView tabView = null;

    private GameObject objMaskCtrl;
    private TutorialMaskController _maskCtrl;
    /// <summary>
    /// Builds the mask from its prefab on first use, under modalParent or under this object when
    /// none is set, and lowers its local z by 200. Unity reports a destroyed component as null, so
    /// after DestroyMask the next access builds a new mask.
    /// </summary>
    private TutorialMaskController maskCtrl
    {
        get{
            if(_maskCtrl == null){
                if(modalParent != null){
                    objMaskCtrl = InstantiateObjects ("Prefabs/Tutorial/", "TutorialMask", modalParent.gameObject);
                }else{
                    objMaskCtrl = InstantiateObjects ("Prefabs/Tutorial/", "TutorialMask", gameObject);
                }
                Vector3 localPos = objMaskCtrl.transform.localPosition;
                Vector3 newLocalPos = new Vector3(localPos.x, localPos.y, localPos.z - 200);
                objMaskCtrl.transform.localPosition = newLocalPos;
                _maskCtrl = objMaskCtrl.GetComponent<TutorialMaskController>();
            }
            return _maskCtrl;
        }
    }

    public bool isTutorial{
        get{ return UserData.isTutorial; }
    }

    /// <summary>
    /// room初期化
    /// </summary>
    /// <param name="context">Context.</param>
    public void Init(RoomContext context){
        this.context = context;
    }

    /// <summary>
    /// Adds a TutorialDisableButton to each non-null object and calls Disable; outside the tutorial
    /// the array is left untouched.
    /// </summary>
    public void DisableButton(GameObject[] objs){
        if(isTutorial){
            for (int i = 0; i < objs.Length; i++) {
                if (objs [i] != null) {
                    objs [i].AddComponent<TutorialDisableButton>().Disable();
                }
            }
        }
    }

    /// <summary>
    /// ルーム画面表示
    /// </summary>
    public void SetActive(){
        if (!isTutorial) {
            return;
        }
        // The mask is set up only in the OK callback, so the shop button is highlighted after the
        // popup is dismissed.
        popOKWindow(
            "今日からここがあなたのお部屋です。\n\nまずは、インテリアショップで、\n新しい家具を購入しましょう。",
            () => {
                maskCtrl.SetObject(context.sideMenu.buttonHash[RoomSideMenu.BUTTON_TYPE.SHOP].transform, true, true, false);
                maskCtrl.ShowBg(true);
            }, "お部屋について"
        );
    }

    /// <summary>
    /// ショップ開く
    /// </summary>
    public void OnShopModal(RoomModalCategoryTab tab){
        if (!isTutorial) {
            return;
        }
        // Resets the mask with DestroyCopyObject while keeping its background shown, and turns
        // scrolling off before the tabs are ready.
        maskCtrl.DestroyCopyObject();
        maskCtrl.ShowBg(true);
        // scroll禁止
        var scroll = tab.GetDraggabelePanel ();
        scroll.enabled = false;

        // ショップリクエスト待ち
        StartCoroutine (WaitShopModal (tab));
    }

    /// <summary>
    /// ショップリクエスト待ち
    /// </summary>
    IEnumerator WaitShopModal(RoomModalCategoryTab tab){
        // ショップリクエスト待ち
        yield return new WaitUntil(()=> tab.isReady);
        // Runs only after tab.isReady turns true. The tab keyed TUTORIAL_TAB_INDEX gets a masked
        // button. For every other tab, the first BoxCollider found, inactive ones included, is
        // disabled so that tab ignores touches.
        var tabList = tab.GetCategoryTab ();

        foreach(var t in tabList){
            if(t.Key == TUTORIAL_TAB_INDEX){
                tabView = t.Value;
                CreateMaskTabButton(tabView);
            }else{
                var box = t.Value.GetComponentInChildren<BoxCollider>(true);
                if (box != null) {
                    box.enabled = false;
                }
            }

        }
    }

    /// <summary>
    /// タブにマスク追加
    /// </summary>
    private void CreateMaskTabButton(RoomModalCategoryTabDataView tabView){
        if (tabView == null) {
            return;
        }
        GameObject obj;
        // The object returned by SetObject is what the player touches. Its UIButtonMessage is
        // redirected to OnPushSelectShopTag on this object, and its sprite is made fully opaque
        // white.
        obj = maskCtrl.SetObject (tabView.transform , true , true , true);
        if (obj == null) {
            return;
        }
        UIButtonMessage buttonMessageForRefinement = obj.GetComponentInChildren<UIButtonMessage>();
        if(buttonMessageForRefinement != null){
            buttonMessageForRefinement.target = this.gameObject;
            buttonMessageForRefinement.functionName = "OnPushSelectShopTag";
        }
        UISprite uiSpr = obj.GetComponentInChildren<UISprite>();
        if(uiSpr != null){
            uiSpr.color = Color.white;
            uiSpr.alpha = 1f;
        }
    }

    /// <summary>
    /// 対象カテゴリ選択
    /// </summary>
    public void OnPushSelectShopTag(){
        if (!isTutorial) {
            return;
        }
        // tabView was set in WaitShopModal; this runs the real tab's handler for a press on the
        // masked button.
        tabView.OnTabBtn ();
        // CreateMaskTabButtonで追加したマスクは消さない
    }

    /// <summary>
    /// ショップカテゴリ押下
    /// </summary>
    public void OnSelectShopTag(RoomModalCategoryTab tab, int selectIndex){
        if (!isTutorial) {
            return;
        }
        if (selectIndex == 0) {
            // びっくりマークなどの特殊カテゴリは 0
            return;
        }
        // Any other index ends the mask stage; the next maskCtrl access creates a fresh mask.
        DestroyMask ();
    }

    public void DecideRoomItem(){
        if (!isTutorial) {
            return;
        }
        // Closes the item selecter and hides the mask background before the storage, effect and
        // visit popups start.
        context.selecter.OnClose();
        maskCtrl.ShowBg(false);
        InfoStorage ();
    }

    private void DestroyMask(){
        if (_maskCtrl != null) {
            Destroy (_maskCtrl.gameObject);
        }
    }

    private void InfoStorage(){
        if (!isTutorial) {
            return;
        }
        // The popup opens first and the storage button is highlighted right away while it is
        // shown; pressing OK moves on to InfoSkill.
        popOKWindow(
            "購入した家具や配置していない家具を\nしまっておけるところです。\n\n倉庫の保管数には上限があります。",
            () => this.InfoSkill(), "倉庫について"
        );
        maskCtrl.DestroyCopyObject();
        maskCtrl.SetObject(context.sideMenu.buttonHash[RoomSideMenu.BUTTON_TYPE.STORAGE].transform, false, true, false);
    }

    private void InfoSkill(){
        if (!isTutorial) {
            return;
        }
        popOKWindow(
            "希に、特殊な効果が発生する家具があります。\n\n【効果例】\n・アイテムを一定時間置きに生み出す\n・音ゲーのソウル値をアップ\nなど",
            () => InfoVisit(), "インテリア効果について"
        );
        maskCtrl.DestroyCopyObject();
        maskCtrl.SetObject(context.sideMenu.buttonHash[RoomSideMenu.BUTTON_TYPE.SKILL].transform, false, true, false);
    }

    private void InfoVisit(){
        if (!isTutorial) {
            return;
        }
        var roomTutorialModal = PrefabBehaviour.Load<RoomTutorialModal>(
            "Prefabs/Room/Modal/RoomTutorialModal", this.context.modalParent
        );
        // The last step uses a RoomTutorialModal rather than popOKWindow, and its callback ends
        // the tutorial. The visit and random-visit buttons are highlighted together.
        roomTutorialModal.SetActive(this.context, "訪問について", "フレンドのお部屋や他のプレイヤーの\nルームに訪問ができる機能です。\n\nルームに訪問して[６９だね！]ボタンを押すと\nフレンドptがゲットできます。", () => this.EndTutorial());
        maskCtrl.DestroyCopyObject();
        maskCtrl.SetObject(context.sideMenu.buttonHash[RoomSideMenu.BUTTON_TYPE.VISIT].transform, false, true, false);
        maskCtrl.SetObject(context.sideMenu.buttonHash[RoomSideMenu.BUTTON_TYPE.RANDOM_VISIT].transform, false, true, false);

    }

    private void EndTutorial(){
        if (!isTutorial) {
            return;
        }
        // Resets the mask and reports the step done to the scene's tutorial controller; the mask
        // object itself is not destroyed here.
        maskCtrl.DestroyCopyObject();
        ObjectManager.Instance.sceneCon.tutorialController.EndStep ();
    }
}
