/*
 * Shows a web page in a native web view that is cut down by margins to the on-screen area of
 * tran_base, or to the whole screen if tran_base is unset. Start loads defaultURL through
 * ActivateWebView. ActivateWebView takes the four edge margins from getWebViewSize and adds the
 * frame_ padding to each. onPushEndButton hides the modal and sets endFlg.
 */
using UnityEngine;

public class DebugDispWebview : common_Controller
{
	public string defaultURL;
	private WebViewObject webViewObject;
	public UILabel title;
	public Transform tran_base;
	
	/// <summary>
	/// Fixed pixel insets added on top of each computed edge margin so the page sits inside the
	/// frame art.
	/// </summary>
	private int frame_left=20;
	private int frame_right=35;
	private int frame_top=110;
	private int frame_bottom = 20;
	
	// Use this for initialization
	void Start()
	{
		ActivateWebView(defaultURL);
	}
	// Update is called once per frame
	void Update()
	{
	}
	private void ActivateWebView(string i_url)
	{
		webViewObject = gameObject.AddComponent<WebViewObject>();
		// The Init callback only logs each message from the page.
		webViewObject.Init(msg => {
			Debug.Log(string.Format("CallFromJS[{0}]", msg));
		});
		
		Vector4 size = getWebViewSize();
		
		int left = (int)size.x+frame_left;
		int top = (int)size.y+frame_top;
		
		int right = (int)size.z+frame_right;
		int bottom = (int)size.w+frame_bottom;
		
		Messages. DebugLog(size.ToString());
		//「Margin」で囲い、必要な領域だけを描画するように。
		//左から何ピクセル、上から右〜、右から左〜、下から上。残りの領域は透明化。
		webViewObject.SetMargins(left , top  , right   ,bottom );
		
		webViewObject.LoadURL(i_url);
		webViewObject.SetVisibility(true);
		
	}
	private void DeactivateWebView()
	{
		
	}
	
	// Message受信
	private void CallFromJS(string message)
	{
		Messages. DebugLog(message);
		// Only the exact string "close" ends the screen; any other message is just logged.
		if (message == "close") {
			onPushEndButton();
		}
	}
	
	// 画面内ボタンを押したらUnity_DispWebView削除みたいなボタン
	public void onPushEndButton()
	{
		DeactivateWebView();
		onModal_Hide();
		endFlg = true;
	}
	
	// Webview サイズ取得関数
	private Vector4 getWebViewSize()
	{
		Messages. DebugLog("Height" + Screen.height.ToString() + ": Width" +Screen.width.ToString());
		Vector3 pos;
		float width, height;
		
		// With tran_base set, its localScale x and y are read as the area's pixel width and
		// height. Without it, the area is the full screen, so only pos.y and the frame padding
		// give margins.
		if (tran_base != null) {
			pos = tran_base.localPosition;
			width = tran_base.localScale.x;
			height = tran_base.localScale.y;
		} else {
			pos = transform.localPosition;
			width = Screen.width;
			height = Screen.height;
		}
		
		//フレーム外さんとエラーが出る。サイズは多少違えど良し
		int tmpScreenH = Screen.height;
		int tmpScreenW = Screen.width;
		
		// Both side margins are the same half of the spare width; tmpScreenW/2 is integer
		// division. For example, a screen 1080 wide and a width of 800 give 540 - 400 = 140, which
		// becomes 160 on the left and 175 on the right after padding.
		float left_top_x = tmpScreenW/2 - width/2;
		float right_bottom_x = tmpScreenW/2 - width/2;
		
		// pos.y moves the area up or down. For example, a height of 1920, an area height of 1200
		// and pos.y of 100 give a top margin of 260 and a bottom margin of 460.
		float left_top_y = tmpScreenH/2 - height/2 - pos.y;
		float right_bottom_y = tmpScreenH/2 - height/2 + pos.y;
		
		return new Vector4(left_top_x, left_top_y,right_bottom_x,right_bottom_y);
	}
}
