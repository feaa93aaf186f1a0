/// <summary>
/// ハッピーバッグの取得
/// </summary>
public class GetHappyBagData : common_Controller {
	/// <summary>
	/// コールバック(一覧)
	/// </summary>
	private System.Action<System.Collections.Generic.Dictionary<int, HappyBagInfo>> callbackHappyBagList;

	/// <summary>
	/// コールバック(一つ)
	/// </summary>
	private System.Action<System.Collections.Generic.Dictionary<int, HappyBagInfo>> callbackHappyBagOne;

	/// <summary>
	/// ハッピーバッグリスト
	/// </summary>
	private System.Collections.Generic.Dictionary<int,HappyBagInfo> happyBagList = new System.Collections.Generic.Dictionary<int, HappyBagInfo>();

	/// <summary>
	/// ハッピーバッグリスト取得作動
	/// </summary>
	/// <param name="callbackHappyBagList">コールバック</param>
	public void SetActive(System.Action<System.Collections.Generic.Dictionary<int, HappyBagInfo>> callbackHappyBagList){
		// The callback is stored before the request starts because SuccessGetData and
		// FailedGetData read it later, when the response arrives.
		this.callbackHappyBagList = callbackHappyBagList;
		GetData ();
	}

	/// <summary>
	/// 通信作動
	/// </summary>
	private void GetData(){
		ConnectContainer _container = new ConnectContainer ();
		// The list request sends only the user id, so the server returns every bag for that user
		// rather than a chosen set.
		_container.url = serverConfig.home_dir + "Shop/getHappybagList";
		_container.key_value.Add ("user_id", UserData.id.ToString ());
		// A successful response goes to SuccessGetData and a failed one to FailedGetData, through
		// the container passed to getJson.
		_container.SuccessedCallBack = new System.Action<object> (this.SuccessGetData);	//成功時
		_container.MissedCallBack = new System.Action<object> (this.FailedGetData);	//失敗時
		getJson (_container);
	}

	/// <summary>
	/// ハッピーバッグ1つを取得開始
	/// </summary>
	/// <param name="callbackHappyBagOne">コールバック</param>
	public void GetHappyBagOne(System.Collections.Generic.List<int> happybagIDS, System.Action<System.Collections.Generic.Dictionary<int, HappyBagInfo>> callbackHappyBagOne){
		// This is kept in a separate field from the list callback, so the single-bag handlers
		// never invoke the list caller's callback.
		this.callbackHappyBagOne = callbackHappyBagOne;
		GetDataOne (happybagIDS);
	}

	/// <summary>
	/// 一つを取得するための通信開始
	/// </summary>
	private void GetDataOne(System.Collections.Generic.List<int> happybagIDS){
		ConnectContainer _container = new ConnectContainer ();
		_container.url = serverConfig.home_dir + "Shop/getHappybagOne";
		_container.key_value.Add ("user_id", UserData.id.ToString ());
		// The ids are joined with commas: for example, [3, 7, 9] becomes "3,7,9". An empty list
		// sends an empty string.
		int count = 0;
		string happyBagIds = string.Empty;
		foreach (int i in happybagIDS) {
			if (count == 0) {
				happyBagIds = i.ToString ();
			} else {
				happyBagIds += "," + i.ToString ();
			}
			count++;
		}
		_container.key_value.Add ("happybag_id", happyBagIds);
		_container.SuccessedCallBack = new System.Action<object> (this.SuccessGetDataOne);	//成功時
		_container.MissedCallBack = new System.Action<object> (this.FailedGetDataOne);	//失敗時
		getJson (_container);
	}

	/// <summary>
	/// 情報のセット
	/// </summary>
	private void SetData(object in_json){
		// A new dictionary is created on every response so that entries from an earlier call do
		// not carry over; callers receive this instance.
		happyBagList = new System.Collections.Generic.Dictionary<int, HappyBagInfo> ();
		System.Collections.Generic.Dictionary<string ,object> _Dictionary = in_json as System.Collections.Generic.Dictionary<string, object>;
		if (_Dictionary != null) {
			foreach (System.Collections.Generic.KeyValuePair<string, object> dt in _Dictionary) {
				// Top-level keys are ignored and values that are not dictionaries are skipped.
				// Each bag is keyed by its own happy_bag_id, so a duplicate id makes Add throw.
				System.Collections.Generic.Dictionary<string ,object> _Dictionary_in = dt.Value as System.Collections.Generic.Dictionary<string, object>;
				if (_Dictionary_in != null) {
					HappyBagInfo _HB = new HappyBagInfo (_Dictionary_in);
					happyBagList.Add (_HB.happy_bag_id, _HB);
				}
			}
		}
	}

	/// <summary>
	/// 成功時(一つを取得する場合）
	/// </summary>
	private void SuccessGetDataOne(object in_json){
		SetData (in_json);

		//コールバック実行
		if (callbackHappyBagOne != null) {
			// The callback runs before the object is destroyed, because each request uses one
			// controller that is used once.
			callbackHappyBagOne.Invoke (happyBagList);
		}

		// データの取得通信終了
		if (this.gameObject != null)
			UnityEngine.Object.Destroy (this.gameObject);
	}

	/// <summary>
	/// 失敗時(一つを取得する場合）
	/// </summary>
	private void FailedGetDataOne(object in_json){
		// Failures for the single-bag request always go to checkReTry without inspecting the
		// response.
		checkReTry (0, 0.0f);
	}

	/// <summary>
	/// 成功時
	/// </summary>
	private void SuccessGetData(object in_json){
		SetData (in_json);

		// コールバック実行
		if (callbackHappyBagList != null) {
			callbackHappyBagList.Invoke (happyBagList);
		}
		// データの取得通信終了
		if (this.gameObject != null)
			UnityEngine.Object.Destroy (this.gameObject);
	}

	/// <summary>
	/// 失敗時
	/// </summary>
	private void FailedGetData(object in_json){
		System.Collections.Generic.Dictionary<string, object> _Dictionary = in_json as System.Collections.Generic.Dictionary<string, object>;
		if (_Dictionary != null) {
			// result stays 0 when the key is absent, so such a response falls through to
			// checkReTry.
			int result = 0;
			if(_Dictionary.ContainsKey("result")){
				result = Utility.changeIntItem(_Dictionary["result"]);
			}
			// A result of -4 is answered with an empty dictionary instead of a retry, but only
			// when a list callback is set; otherwise the code still reaches checkReTry.
			if(result == -4){
				happyBagList = new System.Collections.Generic.Dictionary<int, HappyBagInfo> ();
				if (callbackHappyBagList != null) {
					callbackHappyBagList.Invoke (happyBagList);
					if (this.gameObject != null)
						UnityEngine.Object.Destroy (this.gameObject);
					return;
				}
			}
		}
		// 失敗
		checkReTry (0, 0.0f);
	}
}
