/*
 * Runs the premium-currency purchase that raises the heart limit. setActive opens the shared
 * purchase modal with the value 5 and routes the Android back button to onPushStaminaBackButton.
 * onPushStaminaButton checks that the player has at least 5 medals and that no expansion is still
 * running. It then disables the modal's button and hands the request to the shop-update controller
 * on "00_UpShop", passing this object. successedShopUpdate and both failedUpdateData overloads
 * re-enable the button, so the player cannot send a second request while one is pending.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class shop_Controller_StaminaExpand : common_Controller
{
    public common_Controller_PurchaseModal cmn_purchase;

    private void Start()
    {

    }

    public void setActive()
    {
        //done_pushBackButtonをセットする
        this.androidCallback = this.onPushStaminaBackButton;
        // The same call is made again in successedShopUpdate, so both places must keep the same
        // arguments.
        this.cmn_purchase.setActive(5, this.gameObject);
    }

    private void Update()
    {
        this.checkEnd();
    }

    //-------------------------------------------------
    //modal Message
    //-------------------------------------------------
    public void onPushStaminaBackButton()
    {
        Messages.DebugLog("onPushFriendBackButton");
        this.onModal_Hide();

        // Update calls checkEnd every frame.
        this.endFlg = true;
    }

    //ハート上限拡張ボタン
    public void onPushStaminaButton()
    {
        Messages.DebugLog("onPushStaminaButton");

        //メロディシアン有無チェック
        if (UserData.medal >= 5)
        {
            //拡張上限日時が設定さていたらチェックする
            if (UserData.stamina_Expand_date != string.Empty)
            {
                // DateTime.Parse throws FormatException if the stored text is not a date, and
                // nothing here catches it.
                DateTime nowDate = DateTime.Parse(UserData.stamina_Expand_date);
                // Seconds left equals the stored end time minus the current time shifted by
                // server_date_diff. For example, an end of 12:00 and a corrected now of 11:00 give
                // 3600, so the expansion is still active. Zero or less means it has run out and a
                // new purchase is allowed.
                double stamina_Expand_sec = nowDate.Subtract(DateTime.Now.Add(UserData.server_date_diff)).TotalSeconds;

                if (stamina_Expand_sec > 0)
                {
                    //現在は拡張バフ中
                    this.popErrorWindow("すでにハート上限アップ状態です");
                }
                else
                {
                    //ボタン押せないようにする
                    this.cmn_purchase.setButtonActive(false);

                    //シーンコントローラーのほうにリクエスト
                    GameObject.Find("00_UpShop").GetComponent<scene_Controller_ShopUpdate>().Update_StaminaExpand(base.gameObject);
                }
            }
            else
            {
                //ボタン押せないようにする
                this.cmn_purchase.setButtonActive(false);

                //シーンコントローラーのほうにリクエスト
                GameObject.Find("00_UpShop").GetComponent<scene_Controller_ShopUpdate>().Update_StaminaExpand(base.gameObject);
            }
        }
        else
        {
            this.popErrorWindow("メロディシアンが足りません。");
        }
    }

    public void setReturnStr(string retData)
    {
        Messages.DebugLog("setReturnStr=" + retData);
    }

    public void successedShopUpdate()
    {
        //ボタン押せるようにする
        this.cmn_purchase.setButtonActive(true);
        // This rebuilds the modal with the same arguments as setActive after a successful
        // purchase.
        this.cmn_purchase.setActive(5, this.gameObject);

        //おしらせウインドウ出す
        this.popOKWindow("ハート 上限が拡張されました\n（有効時間：４８時間）");
    }

    public void failedUpdateData(object json)
    {
        //ボタン押せるようにする
        this.cmn_purchase.setButtonActive(true);

        // The as cast gives null when the payload is not a string-keyed dictionary, and that null
        // is what gets passed on.
        this.popErrorWindow(json as Dictionary<string, object>, false);
    }

    /// <summary>
    /// This overload has no error payload, so it only unlocks the button and shows no window.
    /// </summary>
    public void failedUpdateData()
    {
        //ボタン押せるようにする
        this.cmn_purchase.setButtonActive(true);
    }

    public override void recvOK_Message()
    {
        //do nothing
    }

    public override void recvNG_Message()
    {
        Messages.DebugLog("recvNG_Message");
    }
}
