/*
 * Reports successedDeviceToken to the caller on every path, success or failure, so the caller's
 * flow always continues. The response handlers also destroy this GameObject.
 */
using UnityEngine;

public class scene_Controller_DeviceToken : common_Controller {

	GameObject called_obj;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		tsusinCheck();
	}
	
	
	public void Update_Token(GameObject obj){
		
		called_obj = obj;

		Messages.DebugLog("DEVICE_TOKEN_NULL");
		// Update_Token sends no request: it answers at once, and DontRequireReceiver means a
		// caller without successedDeviceToken raises no error.
		called_obj.SendMessage ("successedDeviceToken", SendMessageOptions.DontRequireReceiver);
	}
	
	public override void successUpdate(object i_json){
		
		called_obj.SendMessage ("successedDeviceToken");
		
		GameObject.Destroy(this.gameObject);
	}

	public override void missedUpdate(object i_json){

		called_obj.SendMessage ("successedDeviceToken");
		
		GameObject.Destroy(this.gameObject);
	}
	
	public override void recvNG_Message(){
		
		// The NG path needs an object named 00_DownLoader in the scene, and it starts that
		// object's next coroutine before reporting back.
		GameObject.Find("00_DownLoader").GetComponent<common_Controller_DataDownLoad>().startNextCoroutine();

		called_obj.SendMessage ("successedDeviceToken");
		
		GameObject.Destroy(this.gameObject);
	}
}
