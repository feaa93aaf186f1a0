/*
 * Presents a password-change form for the account ID shown in idLabel. SetActive stores callbacks
 * and, in modal mode, shows the panel with the Android back key bound to close. Submitting checks
 * the entered password and posts it as new_pswd. On success a confirmation popup appears, and its
 * OK leads to the success callback and, in modal mode, hiding the panel.
 */
using UnityEngine;
using System;

public class ChangePassword : SBRIDBase
{
    public UILabel idLabel;

    Action callbackChangePasswordSuccess;

    public CheckInputForm checkInputForm;

    bool modalFlg;
    Action callback;
    Action callbackModalBack;

    // Update is called once per frame
    void Update()
    {
        checkEnd();
    }

    public void SetActive(Action in_callbackModalBack, Action in_callback, string in_id, Action in_callbackChangePasswordSuccess, bool in_modalFlg = false)
    {
        callbackModalBack = in_callbackModalBack;
        callback = in_callback;
        idLabel.text = in_id;
        callbackChangePasswordSuccess = in_callbackChangePasswordSuccess;
        modalFlg = in_modalFlg;

        if (modalFlg == true)
        {
            androidCallback = OnCloseButton;
            onModal_Appear();
        }
    }

    void OnChangePassword()
    {
        // Stops here when the form's password check fails, so no request is sent.
        if (checkInputForm.CheckPasswordLabelOK() == false) { return; }

        var cont = new ConnectContainer();

        cont.url = serverConfig.home_dir_ssl + "sbrPortal/changePassword";

        cont.key_value.Add("new_pswd", checkInputForm.inputPasswordLabel.text);

        SBRIDHeaderSetting(cont);
        
        cont.SuccessedCallBack = SBRIDProcSuccess;
        cont.MissedCallBack = SBRIDProcFailed;

        getJson(cont);
    }

    protected override void SBRIDProcSuccess(object in_json)
    {
        // The success callback and hiding wait until the user dismisses this popup.
        popOKWindow("パスワードを変更しました。", ChangePasswordFinish);
    }

    void ChangePasswordFinish()
    {
        if (callbackChangePasswordSuccess != null)
        {
            callbackChangePasswordSuccess();
        }

        if (modalFlg == true)
        {
            onModal_Hide();
        }
    }
    protected override void SBRIDProcFailed(object in_json)
    {
        base.SBRIDProcFailed(in_json);
    }
    void OnCloseButton()
    {
        // Notifies before hiding, the reverse of AccountLogin's handlers.
        if (callback != null)
        {
            callback();
        }
        onModal_Hide();
    }
    void OnBackButton()
    {
        if (callbackModalBack != null)
        {
            callbackModalBack();
        }
        onModal_Hide();
    }
}
