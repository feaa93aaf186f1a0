/*
 * Requests all studio master data for the current user and stores the reply list in the shared
 * studio data. It then runs the caller's callback and destroys its own GameObject, so each
 * instance serves one request.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
///<summary>
///スタジオ情報取得クラス
///</summary>
public class scene_Controller_GetStudio : common_Controller
{
    private Action callBack;

    ///<summary>
    ///初期化
    ///</summary>
    public scene_Controller_GetStudio()
    {

    }

    ///<summary>
    ///レッスン情報取得メソッド
    ///</summary>
    public void getStudioData(Action action)
    {
        callBack = action;
        //コネクションコンテナの作成        
        ConnectContainer con = new ConnectContainer();
        con.url = "http://api.game.example/1/TrainingNew/getStudioMstAll";
        //コネクションコンテナの設定
        con.key_value.Add("user_id", UserData.id.ToString());
        getJson(con);
    }

    /// <summary>
    /// 通信エラー時の再接続処理(オーバーライド)
    /// </summary>
    public override void recvConnectError()
    {
        //対象の通信を再度実行する
        base.recvConnectError();
    }

    /// <summary>
    /// データセット処理(オーバーライド)
    /// </summary>
    /// <param name="i_json"></param>
    public override void setJsonData(object i_json)
    {
        // The data is stored before the callback runs, so the callback can read it.
        ObjectManager.Instance.dataManager.studioDat.SetStudioData(i_json as List<object>);
        if (callBack != null)
        {
            callBack();
        }
        Destroy(gameObject);
    }
}
