/*
 * Sends the user_id to present/sendStaminaCall and reports end_Onedari_OK or end_Onedari_NG to the
 * object given to setActive. On success the returned expire_time is saved in PlayerPrefs under
 * "ONEDARI". On failure, btnStatus is set so that the error window's NG either restarts the
 * request or gives up.
 */
using UnityEngine;
using System.Collections.Generic;

public class scene_Controller_CallONEDARI : common_Controller {

	const int CNST_ERR_CONNECT = 1;
	const int CNST_NO_FIREND = 2;
	
	
	GameObject called_obj;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		tsusinCheck();
	}
	
	//オンザぶで使用する
	public void setActive(GameObject obj){
		
		called_obj = obj;
		
		ConnectContainer cc = new ConnectContainer();
		cc.url = serverConfig.home_dir + "present/sendStaminaCall";
		cc.key_value.Add("user_id",UserData.id.ToString());
		updData(cc);
		
	}
	public override void successUpdate(object i_json){
		
		if ((i_json as Dictionary<string, object>).ContainsKey ("expire_time")) {
			
			string expire_time = Utility.changeStringItem ((i_json as Dictionary<string, object>) ["expire_time"]);
			PlayerPrefs.SetString ("ONEDARI", expire_time);
			
			popOKWindow("フレンドにハート回復してもらえるようおねだりしました！");
		} else {
			
			setErr();
		}
	}
	
	public override void recvOK_Message(){
		called_obj.SendMessage ("end_Onedari_OK");
	}
	
	public override void missedUpdate(object i_json){
		
		int result = 0;
		
		// A reply with no readable result falls back to CNST_ERR_CONNECT and goes on to setErr.
		try{
			result = Utility.changeIntItem((i_json as Dictionary<string, object>)["result"]);
		}
		catch {
			result = CNST_ERR_CONNECT;
		}
		
		if(result == -3){
			btnStatus = CNST_NO_FIREND;
			popErrorWindow("フレンドが１人もいません！");
		}else{
			setErr();
		}
	}
	
	void setErr(){

		// The local FriendCnt picks the message, so a zero count shows the no-friend error even
		// for a reply that only lacked expire_time.
		if(UserData.FriendCnt == 0){
			btnStatus = CNST_NO_FIREND;
			popErrorWindow("フレンドが１人もいません！");
		}else{
			btnStatus = CNST_ERR_CONNECT;
			popErrorWindow("電波状況が良くないようです。\nもう一度お試し下さい。\n◆注意◆\n表示上電波があっても場所によっては繋がりづらい場所があります。");
		}
	}
	
	public override void recvNG_Message(){
		
		// Only a connection error restarts the request; the no-friend case clears retry info and
		// reports end_Onedari_NG.
		if(btnStatus == CNST_ERR_CONNECT){
			ReStart();
		}else{
			resetRetryInfo();
			called_obj.SendMessage ("end_Onedari_NG");
		}
	}
}
