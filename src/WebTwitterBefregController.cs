/*
 * Asks for a Twitter sign-in before a campaign post. With no user signed in, an OK / cancel window
 * offers it, and OK's sign-in ends in successProc, which posts. A signed-in user posts at once,
 * and a failed sign-in does nothing.
 */
using UnityEngine;


public class WebTwitterBefregController : WebController
{


		// Use this for initialization
		void Start ()
		{
		
		}
	
		// Update is called once per frame
		void Update ()
		{
		
		
		}
	
		// Twitter連携しますか？
		protected override void TwitterSetActive ()
		{
				
				Debug.Log ("WebBefregController SetActive!");
				// アカウントユーザデータのチェック
				if (!TWLoadUserData ()) {
						// データの初期化
						this.SetActive ();
						Messages.DebugLog ("## CONNECT CHECK : " + this.loadingFlg);
						if (!this.loadingFlg) {
								popOKCancelWindow ("Twitter認証をしますか？", 
			               TwitterConnectCallBack, TwitterCancelCallBack);
						}
				} else {
						// The post goes through a MenuCampaignController on this same object, as
						// in successProc.
						base.gameObject.GetComponent<MenuCampaignController> ().OnPushSendTwitter ();	//Twitter再投稿
				}
		}
	
		//Twitter連携成功
		protected override void successProc ()
		{
				
				Messages.DebugLog ("## WebTwitterBefregController Success");					
				base.gameObject.GetComponent<MenuCampaignController> ().OnPushSendTwitter ();	//Twitter再投稿

		}
	
		//Twitter連携失敗
		protected override void failProc ()
		{
				Messages.DebugLog ("## WebTwitterBefregController Failed");
				//do nothing
		}
	
}
