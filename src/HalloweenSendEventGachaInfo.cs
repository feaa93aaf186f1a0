/*
 * Runs one event gacha draw against the server as a chain of requests. execGacha stores the gacha
 * id and callbacks and fetches a gacha token; the draw is posted only once the token call returns.
 * On success, the point total, animation pattern and drop list are read and handed to the caller's
 * callback, and then the user profile is fetched to refresh the header. On a server error, a popup
 * shows the server message and the failure callback runs when it is closed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class HalloweenSendEventGachaInfo : common_Controller {
    public CheckStaminaController checkStaminaController;
    private int latestEventGachaPoint;
    private int gachaID;
    private int gachaAnimationPattern;
    /// <summary>
    /// The caller's callback receives this same list instance, not a copy.
    /// </summary>
    private List<EventGachaResultInfo> gachaResultList = new List<EventGachaResultInfo>();
    private Action<int, int, List<EventGachaResultInfo>> callback;
    private Action callbackFailed;

    /// <summary>
    /// ガチャ実行要求メソッド
    /// </summary>
    /// <param name="gacha">要求対象ガチャ</param>
    /// <param name="callback">遷移コールバック（アニメーションパターン、最新のイベントガチャポイント、ガチャ結果リストを渡す）</param>
    /// <param name="callbackFailed">失敗時のコールバック</param>
    public void execGacha(EventGachaData gacha, Action<int, int, List<EventGachaResultInfo>> callback, Action callbackFailed) {
        gachaID = gacha.event_gacha_id;
        this.callback = callback;
        this.callbackFailed = callbackFailed;

        GetGachaToken();
    }

    /// <summary>
    /// A new GameObject hosts the token sender; GetEndGachaToken runs when the token call
    /// completes, and that is what starts the draw request.
    /// </summary>
    private void GetGachaToken() {
        GameObject gtObj = new GameObject();
        SendGachaToken cpScript = gtObj.AddComponent<SendGachaToken>();
        cpScript.GetToken("http://game-server.example/1/cache/setGachaToken", GetEndGachaToken);
    }

    private void GetEndGachaToken() {
        SendExecGacha();
    }

    /// <summary>
    /// ガチャ実行サーバ通信
    /// </summary>
    private void SendExecGacha() {
        ConnectContainer i = new ConnectContainer();
        i.url = "http://game-server.example/1/EventGacha/execEventGacha";
        i.key_value.Add("user_id", UserData.id.ToString());// ユーザーのID
        i.key_value.Add("event_gacha_id", gachaID.ToString());

        // repeat_num is fixed at 1, so each call draws once.
        i.key_value.Add("repeat_num", "1");
        i.ConnectErrorCallBack = checkReTry;             //　通信失敗時のコールバック
        updData( i );
    }

    public override void successUpdate(object i_json) {
        Dictionary<string, object> dic = i_json as Dictionary<string, object>;

        latestEventGachaPoint = Utility.changeIntItem(dic, "event_gacha_point", 0);

        // effect_param is read before gacha_drop_list because SetGachaResultList fires the
        // caller's callback with gachaAnimationPattern; when effect_param is missing, the pattern
        // keeps its earlier value.
        if (dic.ContainsKey("effect_param")) {
            SetGachaAnimationPattern(dic["effect_param"] as Dictionary<string, object>);
        }
        // Without gacha_drop_list the caller's callback is not invoked, but the user refresh below
        // still runs.
        if (dic.ContainsKey("gacha_drop_list")) {
            SetGachaResultList(dic["gacha_drop_list"] as List<object>);
        }

        UserData.checkCardHaving = true;
        // The profile request is sent after the callback has fired, so the header refresh in
        // setJsonData comes after the caller already has the results.
        GetUserData();
    }

    /// <summary>
    /// アニメーションパターン設定
    /// </summary>
    /// <param name="i_effect_param">アニメーションパターン</param>
    private void SetGachaAnimationPattern(Dictionary<string, object> i_effect_param) {
        gachaAnimationPattern = Utility.changeIntItem(i_effect_param, "effect_1", 0);
    }

    /// <summary>
    /// ガチャ結果リスト設定
    /// </summary>
    /// <param name="i_gacha_drop_list">ガチャ結果リスト</param>
    private void SetGachaResultList(List<object> i_gacha_drop_list) {
        // An element that is not a dictionary reaches the EventGachaResultInfo constructor as
        // null, because of the as cast.
        foreach (object element in i_gacha_drop_list) {
            EventGachaResultInfo eventGachaResultInfo = new EventGachaResultInfo(element as Dictionary<string, object>);
            this.gachaResultList.Add(eventGachaResultInfo);
        }

        if (callback != null) {
            callback(gachaAnimationPattern, latestEventGachaPoint, gachaResultList);
        }
    }

    /// <summary>
    /// ユーザ情報取得サーバ通信
    /// </summary>
    private void GetUserData() {
        ConnectContainer i = new ConnectContainer();
        i.url = "http://game-server.example/1/user/getUser";
        i.key_value.Add("user_id", UserData.id.ToString());
        getJson( i );
    }

    public override void setJsonData (object i_json)
    {
        UserData.set_User_Info (i_json as Dictionary<string, object>);
        ObjectManager.Instance.sceneCon.SetHeaderItems ();
    }

    /// <summary>
    /// 通信エラー時処理（実行不可能）
    /// </summary>
    public override void missedUpdate(object i_json) {
        // A null payload shows nothing and never calls callbackFailed. Otherwise, the result and
        // message keys are read by indexer and must both be present, and the failure callback runs
        // only when the popup's OK is pressed.
        if (i_json != null) {
            Dictionary<string, object> dic = i_json as Dictionary<string, object>;

            int result = Utility.changeIntItem(dic["result"]);
            string message =Utility.changeStringItem(dic["message"]);
            popErrorWindow(message, OnPushOKErrorWindow);
        }
    }

    /// <summary>
    /// 通信エラー時のOKボタン
    /// </summary>
    private void OnPushOKErrorWindow() {
        if (callbackFailed != null) {
            callbackFailed();
        }
    }
}
