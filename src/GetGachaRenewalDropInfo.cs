/*
 * Requests one gacha's drop list from the server and returns the parsed result to the caller.
 * Begin stores the callback and the gacha, then sends user_id and gacha_id to
 * gacha/getNewGachaDropList through getJson. OnGetGachaDropDataSuccess wraps the response
 * dictionary in a GachaRenewalDropInfo and passes it back with that same gacha.
 */
using UnityEngine;

/// <summary>
/// お宝BOXのドロップ情報を取得するAPIのラッパクラスです
/// </summary>
public class GetGachaRenewalDropInfo : common_Controller
{
    // コールバック
    private System.Action<GachaRenewalDropInfo, GachaInfo> callbackSuccess;
    /// <summary>
    /// Kept until the response arrives so it can be returned alongside the drop data.
    /// </summary>
    private GachaInfo gachaInfo;

    /// <summary>
    /// 外部呼ぶ用のメソッド
    /// </summary>
    /// <param name="in_callbackSuccess">通信成功時のコールバック</param>
    public void Begin(System.Action<GachaRenewalDropInfo, GachaInfo> in_callbackSuccess, GachaInfo in_gachaInfo)
    {
        // コールバック設定
        callbackSuccess = in_callbackSuccess;

        // ガチャ情報の確認
        if (in_gachaInfo == null) {
            // With a null gacha no request is sent, so the callback stored above is never invoked.
            return;
        }

        gachaInfo = in_gachaInfo;

        // 通信用データ作成
        ConnectContainer sendData = new ConnectContainer();
        sendData.url = serverConfig.home_dir + "gacha/getNewGachaDropList";
        sendData.key_value.Add("user_id", UserData.id.ToString());
        sendData.key_value.Add("gacha_id", gachaInfo.id.ToString());

        // 通信成功時の追加処理
        sendData.SuccessedCallBack = OnGetGachaDropDataSuccess;

        // 通信開始
        getJson(sendData);
    }

    private void OnGetGachaDropDataSuccess(object in_json)
    {
        // 結果データ作成
        System.Collections.Generic.Dictionary<string, object> dict =
            in_json as System.Collections.Generic.Dictionary<string, object>;
        GachaRenewalDropInfo gachaRenewalDropInfo = new GachaRenewalDropInfo(dict);

        // コールバック通知
        if (callbackSuccess != null)
        {
            callbackSuccess(gachaRenewalDropInfo, gachaInfo);
        }
    }
}
