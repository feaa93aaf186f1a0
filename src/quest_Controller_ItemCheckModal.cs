using UnityEngine;

//アイテムチェックモーダル制御クラス
public class quest_Controller_ItemCheckModal : common_Controller
{
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		checkEnd();		//終了判定
	}
	
	/*モーダル設定*/
	public void setActive()
	{
		onModal_Appear();	//呼び出し用アニメーションを行う
	}
	
	public void onPushOK()
	{
		ObjectManager.Instance.sceneCon.setPanelMove(scene_Controller.ACTIVE_PANEL.MUMON);
		onModal_Hide();	//呼び出し時アニメーション
	}
}
