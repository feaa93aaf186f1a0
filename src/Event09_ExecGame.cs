/*
 * Builds the request that starts an Event09 stage. It always sends the user and event ids, then
 * chooses the endpoint and extra ids from the stage type and area mode. Any selected boosters are
 * added as a comma-separated list. The request is sent with OnSendExecGameFinished as the success
 * callback.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// イベント通信実行クラス.
/// </summary>
public class Event09_ExecGame : ExecGameBase
{

    /// <summary>
    /// 通信の実行
    /// </summary>
    protected override void SendExecGame()
    {
        ReleaseEventStageInfo releaseEventStageInfo = stageInfo as ReleaseEventStageInfo;

        //通信内容を定義するデータクラスを定義
        ConnectContainer connectData = new ConnectContainer();
        
        // 送りたいパラメータをセット
        connectData.key_value.Add("user_id", UserData.id.ToString());
        connectData.key_value.Add("event_id", SelectStageData.event_id.ToString());

        //  URLは通常イベントとスペシャルチャレンジかで変わる
        if (releaseEventStageInfo.stage_type == StageInfoBase.STAGE_TYPE.EVENT_SP_CHALLENGE)
        {
			connectData.url = "http://game-api.example/1/EventType09/execEventExtraSp";
            connectData.key_value.Add("challenge_id", SelectStageData.challenge_id.ToString());
        }
        else
        {
            connectData.key_value.Add("event_tour_stage_id", releaseEventStageInfo.id.ToString());

            //どのパターンでAPIを叩くかの切り分け
            switch (SelectStageData.area_mode)
            {
                case "floor":
					connectData.url = "http://game-api.example/1/EventType09/execEvent";
					break;

                case "sp_challenge":
					connectData.url = "http://game-api.example/1/EventType09/execEventExtra";
                    connectData.key_value.Add("challenge_id", SelectStageData.challenge_id.ToString());
                    break;
            }
        }

        //ブースターの内容.
        if (SelectStageData.eventInfo != null)
        {
            string selectBoosterIds = string.Empty;
            // index counts boosters so commas go only between ids. For example, ids 101 and 205
            // give "101,205".
            int index = 0;

            foreach (KeyValuePair<int, EventBoosterShopInfo> pair in SelectStageData.eventInfo.boosterSelectList)
            {
                if (index > 0)
                {
                    selectBoosterIds += ",";
                }
                index++;
                selectBoosterIds += pair.Value.shop_item_id;
            }

            if (index > 0)
            {
                connectData.key_value.Add("buy_shop_item_ids", selectBoosterIds);

                //保管の予備データも念のためにクリアしておく.
                SelectStageData.eventInfo.boosterSelectList.Clear();
            }
        }
        
        connectData.SuccessedCallBack = OnSendExecGameFinished;
        updData(connectData);
    }
}
