/*
 * Fetches the challenges for one stage and sends them to the caller as a ChallengeInfo array
 * through setChallenge, then destroys its own GameObject. setJsonData keeps only entries that
 * carry both received and master, and setChallengeOne builds each ChallengeInfo from the master
 * fields plus the received flag. A failed fetch or an NG press sends missedGetChallenge instead.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ゲームシーンから使用。指定したステージのチャレンジデータ取得
/// </summary>
public class scene_Controller_getChallenge : common_Controller {

    GameObject called_obj;

    public void getChallengeInfo(int stage_id,GameObject i_obj){

        called_obj = i_obj;
        ConnectContainer cc = new ConnectContainer();
        cc.url = serverConfig.home_dir + "challenge/getChallengeByStageId";
        cc.key_value.Add("user_id",UserData.id.ToString());
        cc.key_value.Add("stage_id",stage_id.ToString());

        getJson(cc);

    }

    public override void setJsonData(object i_json)
    {

        List<object> data = i_json as List<object>;

        List<ChallengeInfo> list = new List<ChallengeInfo>();

        // Entries lacking received or master are skipped, so the array can be shorter than the
        // reply or empty; an empty array is still sent.
        foreach(Dictionary<string,object> dict in data){

            if(dict.ContainsKey("received") && dict.ContainsKey("master"))
                list.Add(setChallengeOne(dict));

        }

        // The whole array is a single SendMessage argument, so the caller's setChallenge must take
        // ChallengeInfo[].
        called_obj.SendMessage("setChallenge",list.ToArray());
        GameObject.Destroy(this.gameObject);
    }

    ChallengeInfo setChallengeOne(Dictionary<string,object> i_challenge){

        Dictionary<string, object> dict = i_challenge["master"] as Dictionary<string, object>;

        ChallengeInfo info = new ChallengeInfo();
        info.id = Utility.changeIntItem(dict["challenge_id"]);
        info.stage_id = Utility.changeIntItem(dict["stage_id"]);
        info.title = Utility.changeStringItem(dict["title"]);
        info.description = Utility.changeStringItem(dict["description"]);
        info.type = Utility.changeIntItem(dict["item_type"]);
        info.need_point = Utility.changeIntItem(dict["challenge_point"]);
        // Only a received value of 1 counts as cleared; 0 or any other value leaves clear_flg
        // false.
        if(Utility.changeIntItem(i_challenge["received"])==1)
            info.clear_flg = true;
        else
            info.clear_flg = false;

        return info;
    }

    public override void missedGetJson(object i_json)
    {       

        called_obj.SendMessage("missedGetChallenge");
    }

    public override void recvNG_Message(){

        resetRetryInfo();
        called_obj.SendMessage("missedGetChallenge");

    }
}
