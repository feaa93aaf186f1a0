/*
 * Fetches tour data from the server along two paths. getTourData makes sure a child object
 * carrying a CheckNewStageList component exists and hands it getTourStart as a callback, so the
 * tour request is only posted once that component calls back. getTourMasterData posts either a
 * mini-event request or a tour master request and routes the reply to the matching parser. Parsed
 * data is written into the shared tour store or collected into a new dictionary. The stored
 * callbacks then fire, and the controller destroys its own GameObject, so each instance serves one
 * request.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

///<summary>
///ツアー情報取得クラス
///</summary>
public class Scene_Controller_GetTour : common_Controller
{
    /// <summary>
    /// Set by getTourData and invoked from setJsonData after the area info has been stored.
    /// </summary>
    private Action callBack;

    /// <summary>
    /// Set by getTourMasterData. It receives either the shared tour list or a freshly built
    /// mini-event dictionary.
    /// </summary>
    private Action<Dictionary<int, AreaInfo>> callbackMasterData;

    /// <summary>
    /// Created lazily, so repeated getTourData calls on the same controller reuse one checker
    /// instead of stacking new children.
    /// </summary>
    private GameObject checkMast;

    ///<summary>
    ///初期化メソッド
    ///</summary>
    public Scene_Controller_GetTour()
    {

    }

    ///<summary>
    ///ツアー取得メソッド
    ///</summary>
    public void getTourData(Action action)
    {
        //データ破損チェック用のオブジェクトを作る
        if (checkMast == null)
        {
            checkMast = new GameObject("checkMast");
            setParent_Object(transform, checkMast.transform);
            checkMast.AddComponent<CheckNewStageList>();
        }

        callBack = action;
        // Nothing is sent here. getTourStart runs only when the checker invokes it.
        checkMast.GetComponent<CheckNewStageList>().SetActive(getTourStart);
    }

    private void getTourStart()
    {
        //---------------
        //コネクションコンテナの作成        
        ConnectContainer con = new ConnectContainer();
        con.url = "http://api.game.example/1/tour/getTour";
        //コネクションコンテナの設定
        con.key_value.Add("user_id", UserData.id.ToString());
        // The area type is fixed at 1 here, unlike getTourMasterData, which passes its argument
        // through.
        con.key_value.Add("area_type", "1");
        getJson(con);
    }

    /// <summary>
    /// ツアーマスター取得(ミニイベント対応)
    /// </summary>
    /// <param name="area_type"></param>
    /// <param name="callbackMasterData"></param>
    public void getTourMasterData(int area_type, Action<Dictionary<int, AreaInfo>> callbackMasterData)
    {        
        this.callbackMasterData = callbackMasterData;
        //---------------
        //コネクションコンテナの作成        
        ConnectContainer con = new ConnectContainer();
        // Only area_type 2 selects the mini-event request, which sends user_id and no area type.
        // Every other value, including 0 or a negative number, goes to the tour master request.
        if (area_type == 2)
        {
            con.url = "http://api.game.example/1/MiniEvent/getMiniEventData";
            //コネクションコンテナの設定
            con.key_value.Add("user_id", UserData.id.ToString());
            // The mini-event reply goes to SetEventJsonData, which builds a separate dictionary
            // and leaves tourDat untouched.
            con.SuccessedCallBack = SetEventJsonData;
        }
        else
        {
            con.url = "http://api.game.example/1/tour/getTourMaster";
            //コネクションコンテナの設定
            con.key_value.Add("area_type", area_type.ToString());
            con.SuccessedCallBack = setJsonData;
        }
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
        //ツアーの詳細情報セット
        ObjectManager.Instance.dataManager.tourDat.setAreaInfo(i_json as List<object>);
        // Both callbacks are checked on their own, so whichever setup call ran decides which one
        // fires.
        if (callBack != null)
        {
            //ツアーアイコンセットメソッド呼び出し
            callBack();
        }
        if (callbackMasterData != null)
        {
            // Passes the data manager's own tourList dictionary, not a separate collection.
            callbackMasterData(ObjectManager.Instance.dataManager.tourDat.tourList);
        }
        // Destroying the host object after delivery means this controller cannot be reused for a
        // second request.
        Destroy(gameObject);
    }

    private void SetEventJsonData(object i_json)
    {
        Dictionary<int, AreaInfo> newEventList = new Dictionary<int, AreaInfo>();
        Dictionary<string, object> json = i_json as Dictionary<string, object>;
        // When mini_event_list is absent, the callback still runs and receives an empty
        // dictionary.
        if (json.ContainsKey("mini_event_list"))
        {
            //イベント一覧情報セット
            Dictionary<string, object> eventList = json["mini_event_list"] as Dictionary<string, object>;
            newEventList = SetEventAreaInfo(eventList);
        }        
        if (callbackMasterData != null)
        {
            callbackMasterData(newEventList);
        }
        Destroy(gameObject);
    }

    private Dictionary<int, AreaInfo> SetEventAreaInfo(Dictionary<string, object> i_json)
    {
        Dictionary<int, AreaInfo> newEventList = new Dictionary<int, AreaInfo>();
        //ツアーステージ詳細情報のセット
        foreach (var jsonObj in i_json)
        {
            var stageEpisode = jsonObj.Value as Dictionary<string, object>;
            // Entries without tour_area_id are skipped. Dictionary.Add throws ArgumentException if
            // two entries yield the same id, so ids must be unique within the reply.
            if (stageEpisode.ContainsKey("tour_area_id"))
            {
                //areaInfo作成
                AreaInfo newEventInfo = new AreaInfo();
                //areaInfoに対して詳細情報セット
                newEventInfo.SetEventAreaInfoOne(stageEpisode);
                //エリア情報リストに追加
                newEventList.Add(newEventInfo.id, newEventInfo);
            }
        }
        return newEventList;
    }
}
