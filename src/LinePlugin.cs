/*
 * Wraps an Android Java plugin object for posting text and shows an OK window when the target app
 * is not found. The Java object is created on first use and kept for later calls.
 */
using UnityEngine;


public class LinePlugin {

	//--------------------------------------------------
	// 初期功の準備
	//--------------------------------------------------
	AndroidJavaObject	instance = null;

	private void initPlugin(){
		// Created once and reused, since releasePlugin does not drop it.
		if (instance == null) {
			instance = new AndroidJavaObject("briratia.sbr.line.LineAccess");
		}
		
	}

	//--------------------------------------------------
	// プラグインの解放
	//--------------------------------------------------
	private void releasePlugin(){
	}

	//--------------------------------------------------
	// Android版ライン画像投稿処理
	//--------------------------------------------------
	public	void	Post_Android(string in_text,GameObject in_PlaginCallbackObject) {

		try {
			initPlugin();
			
			// Passes the callback GameObject's name and the text to the Java Post method.
			instance.Call("Post",in_PlaginCallbackObject.name,in_text);
			
		} finally {
			releasePlugin();
		}
	}
	
	//--------------------------------------------------
	// iOS版ライン画像投稿処理
	//--------------------------------------------------
	public	bool	Post_iOS(string in_text) {

		// Nothing changes flag, so the result is true unless initPlugin throws.
		bool	flag	= true;
		try {
			initPlugin();

		} finally {
			releasePlugin();
		}

		return	flag;
	}

	public static void OpenLineNotInstalledModal(GameObject in_errorModalShowObject){
		Messages.DebugLog("LINEが見つかりません");
		
		// With a null object, only the debug log is written.
		if(in_errorModalShowObject!=null) {
			common_Controller	commonController	= in_errorModalShowObject.GetComponent<common_Controller>();
			commonController.popOKWindow("LINEが見つかりません");
		}
	}

}
