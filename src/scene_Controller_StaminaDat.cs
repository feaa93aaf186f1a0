/*
 * Checks the user's stamina on the server. getStaminaChk remembers the caller's object name and
 * posts the request through updData. On success, the reply's user section updates UserData, the
 * caller is sent EndHeartCheck by name, and this controller destroys itself. Update errors go to
 * checkReTry.
 */
using UnityEngine;
using System.Collections.Generic;

///<summary>
///ユーザースタミナ情報取得クラス
///</summary>
public class scene_Controller_StaminaDat : common_Controller
{
    public int RE_SYORI_TIME = 60;
    const int STATE_OFFSET = 1;
    const int STATE_STAMINA_CHK = 2;
    
    const int STATE_END_RETRY = 99;

    private string called_obj_name;

    private float syori_cnt_stamina;
    public int syori_status;


    ///<summary>
    ///初期化メソッド
    ///</summary>
    public scene_Controller_StaminaDat()
    {

    }

    void Start()
    {
        // Starting above RE_SYORI_TIME keeps Update from counting until getStaminaChk resets the
        // counter to 0. From then on it grows by frame time until it reaches about 60 s.
        syori_cnt_stamina = RE_SYORI_TIME + 1;
    }

    void Update()
    {
       
       tsusinCheck();
        // 時間経過で再度起動
        if(syori_cnt_stamina < RE_SYORI_TIME){
            syori_cnt_stamina += Time.deltaTime;
        }
    }

    public void getStaminaChk(string obj_name)
    {
        called_obj_name = obj_name;
        Messages.DebugLog("StartCoroutine updateData Update_Name");
        Messages.DebugLog(" common_GameObserver OnApplicationPause");
        ConnectContainer con = new ConnectContainer();
        con.url = "http://api.game.example/1/user/checkStamina";
        con.key_value.Add("user_id", UserData.id.ToString());

        updData(con);
        
        syori_status = STATE_STAMINA_CHK;
        syori_cnt_stamina = 0;
    }

    public override void successUpdate(object i_json)
    {
        
		Messages.DebugLog("スタミナチェック処理からの成功通知");

        // スタミナ自然回復の場合、レスポンスにuser構成が帰ってくるのでチェックを追加
        Messages.DebugLog("ContainsKey="+(i_json as Dictionary<string, object>).ContainsKey("after_stamina"));   
        // Only the "user" entry is applied; after_stamina is just logged.
        setUserData((i_json as Dictionary<string, object>)["user"] as Dictionary<string, object>);

        // The caller must still exist under the same name, because it is found with
        // GameObject.Find.
        GameObject.Find(called_obj_name).SendMessage("EndHeartCheck");
        Destroy(this.gameObject);
    }

    public override void recvConnectUpdateError()
    {
        checkReTry(0, 0);
    }
    
    public void setUserData(Dictionary<string, object> set_json)
    {
        Messages.DebugLog("スタミナチェック");
        Messages.DebugLog("Start UserInfo.stamina=" + UserData.stamina);

        UserData.SetStaminaData(set_json);       
    }    
}
