/*
 * Asks the server for version information, then either shows an update notice or hands the version
 * record to the master re-fetch component, which later tells the caller it is done. getVersionData
 * records the caller and starts the request, and the base class delivers the parsed reply to
 * setJsonData, which moves syori_status to the check state. recvNG_Message reads that status to
 * tell the update notice's button apart from other failures, so the order of status changes
 * matters. The caller learns of success only through the setVersionEnd message.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.Serialization;

public class scene_Controller_VersionDat : common_Controller
{
	public int syori_status;
	GameObject called_obj;
	float syori_cnt_version = 0;
	const int STATE_GET_VERSION = 1;
	const int STATE_CHECK_VERSION = 99;
	GameObject checkMast;
    
    public int RE_SYORI_TIME = 60;

    #region MonoBehavior
    void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
    }
    #endregion

    /// <summary>
    /// Only the caller and the status are kept here, because the reply arrives later through
    /// setJsonData; a second call before that reply replaces called_obj.
    /// </summary>
    public void getVersionData(GameObject i_obj , bool disp_flg)
	{
		Messages.DebugLog ("getVersionData");
		syori_status = STATE_GET_VERSION;
		called_obj = i_obj;
        ConnectContainer g_cont = new ConnectContainer ();
		g_cont.url = serverConfig.home_dir + "index/checkVersion";
		g_cont.disp_flg = disp_flg;
		getJson (g_cont);
	}
	
	public override void setJsonData(object i_json){
		// The status is set before parsing so that the update modal, whose button calls
		// recvNG_Message, opens the store instead of retrying.
		syori_status = STATE_CHECK_VERSION;
		setVersionData(i_json as List<object>);
	}

    #region VERSION_DAT機能
    void setVersionData(List<object> i_ver){

		// Only the first element is read. An empty list throws, and an element that is not a
		// dictionary returns without ever messaging called_obj.
		Dictionary<string,object> apple_ver = i_ver[0] as Dictionary<string,object>;
		if(apple_ver == null){
            return;
		}
		
		// A missing key yields an empty string, which is still passed to CheckVersionUp.
		string version = Utility.changeStringItem(apple_ver,"android_version_code",string.Empty);
		if(CheckVersionUp(version)){
			GameObject messages_obj = InstantiateObjects("Prefabs/C_CommonItems/", "C10_Panel_Modal", ObjectManager.Instance.MainAnchor);
            messages_obj.GetComponent<message_Controller>().setActive(message_Controller.MODAL_TYPE.MODAL_BIG, "\n最新のバージョンがございます。\n\nお手数ですが、アプリのアップデートをストアより行ってください。\n\n尚、Android環境依存でアップデートできないお客様について、下記に対処方法を記載いたしますので、お手数ではございますが、ご確認をいただけますと幸いです。\n\n※機種によって若干操作方法が異なる場合がございます。その際は端末の説明書及びメーカーへお問い合わせください。\n\n■アップデートできない場合の対処方法\n----------------------------------------\n\n１．Playストアのキャッシュと\n　　データを消去\n\n端末の設定画面より「アプリケーション」＞「アプリケーションの管理」と進み、『Google play ストア』をタップ。「データの消去」を実行します（こちらの実行によりキャッシュも削除されます）。\n\n次に『ダウンロードマネージャー』のデータも消去します。\n\n上記2点の消去後、再度アプリのアップデートを行ってください。\n\n---------------------------------------\n\n２．アプデ前にSDカードの\n　　マウントを解除\n\n端末のスピードアップするために、アプリを全部SDカードへインストールする場合、\nエラーの発生率が上がる可能性がございます。\n\nアプリをアップデートする前にSDカードマウントの解除を行ってください。\n\n端末の設定画面より「SDカードと本体のメモリ」＞「SDカードのマウント解除」をタップ。解除後、再度アプリのアップデートを行ってください。\n\n\n---------------------------------------\n\n３．マーケットのアップデートを\n　　アンインストール\n\n端末の設定画面より「アプリケーション」＞「アプリケーションの管理」＞「すべて」\n＞「マーケット」と進み、「アップデートのアンインストール」をタップします。\n\nアンインストール後、再度アプリのアップデートを行ってください。\n\n---------------------------------------\n\n４．モバイルデータの\n　　バックグラウンド制限\n\n「3G通信でPlayストアからダウンロードできなくなる」という事象がまれにございます。\n端末の設定画面より「データ使用」をご確認ください。「メディア」のバックグラウンドデータ制限にチェックを入れていると、3G通信でPlayストアより、ダウンロードが出来なくなる可能性がございます。\n\n---------------------------------------\n", () => recvNG_Message(), null, "アプリバージョン更新のお知らせ",false);
		}else {
            
            // Created once and reused on later checks.
            if (checkMast == null) {
				checkMast = InstantiateObjects("Prefabs/D_ConnectObjects/","00_ReGetMast",this.gameObject);
			}
			checkMast.GetComponent<CommonReGetMaster>().SetActive(()=>CheckServerDate(),i_ver[0] as Dictionary<string,object>);
		}
	}
	public void CheckServerDate(){
		if (called_obj != null) {
			called_obj.SendMessage("setVersionEnd",SendMessageOptions.DontRequireReceiver);
		}
	}

    #endregion VERSION_DAT機能

    #region 共通親画面処理

    public override void recvOK_Message()
	{
		Messages.DebugLog ("recvOK_Message");
	}
	public override void recvNG_Message()
	{
		// Any other status, such as while the request is still outstanding, goes to checkReTry
		// instead of the store.
		if (syori_status == STATE_CHECK_VERSION) {
			Application.OpenURL ("market://details?id=jp.example.app");
			ReStart ();
		} else {
			checkReTry (0 , 0.5f);
		}
	}
    public override void missedUpdate(object i_json)
    {
        popRestartWindow("電波状況が良くないようです。\nもう一度お試し下さい。\n◆注意◆\n表示上電波があっても場所によっては繋がりづらい場所があります。");
    }
    

    #endregion
}
