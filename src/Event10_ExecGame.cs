/// <summary>
/// Builds and sends the Event10 game start request. Boss and normal stages use different endpoints
/// and stage id keys, and selected boosters are sent as comma-separated shop item ids.
/// </summary>
public class Event10_ExecGame : ExecGameBase
{
    protected override void SendExecGame()
    {
        var releaseEventStageInfo = stageInfo as ReleaseEventStageInfo;
        
        ConnectContainer cc = new ConnectContainer();
        cc.key_value.Add ("user_id", UserData.id.ToString());
        cc.key_value.Add("event_id", SelectStageData.event_id.ToString());

        if (SelectStageData.isBossStage)
        {
            cc.key_value.Add("event_enemy_stage_id", releaseEventStageInfo.id.ToString());
            cc.url = "http://api.game.example/1/EventType10/execEventSp";
        }
        else
        {
            cc.key_value.Add("event_tour_stage_id", releaseEventStageInfo.id.ToString());
            cc.url = "http://api.game.example/1/EventType10/execEvent";
        }

        if (SelectStageData.eventInfo != null) 
        {
            string boosterIds = string.Empty;
            var count = 0;
            // Boosters 101 and 205 give 101,205; the selection is cleared only when at least one
            // booster was added.
            foreach(var booster in SelectStageData.eventInfo.boosterSelectList)
            {
                if (count > 0) boosterIds += ",";
                count++;
                boosterIds += booster.Value.shop_item_id.ToString();
            }
            if (count > 0)
            {
                cc.key_value.Add("buy_shop_item_ids", boosterIds);
                SelectStageData.eventInfo.boosterSelectList.Clear();
            }
        }
        cc.SuccessedCallBack = OnSendExecGameFinished;
            
        updData(cc);
    }
}
