/*
 * Drives an account-transfer login screen. SetActive stores the caller's callbacks and, in modal
 * mode, shows the panel with the Android back action bound to close. Pressing login posts the
 * device uuid with the typed ID and password to the transferNew endpoint. A successful reply hands
 * its new_user_id to the success callback before a modal panel is hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class AccountLogin : SBRIDBase
{
    Action<string> callbackLoginSuccess;

    public CheckInputForm checkInputForm;

    bool modalFlg;
    Action callback;
    Action callbackModalBack;

    // Use this for initialization
    void Start()
    {
        // Configures the shared input form for this screen before the first frame.
        checkInputForm.SetAccountTable(false);
    }

    // Update is called once per frame
    void Update()
    {
        checkEnd();
    }

    public void SetActive(Action in_callbackModalBack, Action in_callback, Action<string> in_callbackLoginSuccess, bool in_modalFlg = false)
    {
        callbackModalBack = in_callbackModalBack;
        callback = in_callback;
        callbackLoginSuccess = in_callbackLoginSuccess;
        modalFlg = in_modalFlg;

        if (modalFlg == true)
        {
            // Only modal mode binds the Android back key to closing and shows the panel.
            androidCallback = OnCloseButton;
            onModal_Appear();
        }
    }

    void OnAccountLogin()
    {
        //ログイン
        Login();
    }

    void Login()
    {
        var cont = new ConnectContainer();

        cont.url = serverConfig.home_dir_ssl + "sbrPortal/transferNew";

        cont.key_value.Add("uuid", UserData.uuid);
        cont.key_value.Add("portal_id", checkInputForm.inputIdLabel.text);
        cont.key_value.Add("pswd", checkInputForm.inputPasswordLabel.text);

        SBRIDHeaderSetting(cont);

        cont.SuccessedCallBack = SBRIDSuccess;
        cont.MissedCallBack = SBRIDFailed;
        cont.isIgnoreRegetMaster = true;

        getJson(cont);
    }
    void SBRIDSuccess(object in_json)
    {
        var getData = in_json as Dictionary<string, object>;

        // Read by key; the value is passed unchanged to the success callback.
        var new_user_id = Utility.changeStringItem(getData, "new_user_id");

        if (callbackLoginSuccess != null)
        {
            callbackLoginSuccess(new_user_id);
        }

        if (modalFlg == true)
        {
            onModal_Hide();
        }
    }
    void SBRIDFailed(object in_json)
    {
        // Failures go to the shared base handling.
        SBRIDProcFailed(in_json);
    }

    void OnCloseButton()
    {
        // Hides first, then notifies; ChangePassword's close handlers do these in the opposite
        // order.
        onModal_Hide();

        if (callback != null)
        {
            callback();
        }
    }
    void OnBackButton()
    {
        onModal_Hide();

        if (callbackModalBack != null)
        {
            callbackModalBack();
        }
    }
}
