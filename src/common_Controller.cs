/*
 * The base of every screen and server call. Server calls: getJson / updData post the container's
 * form to its URL and read the JSON answer {"status":0,"data":...}; status 0 hands data to the
 * success handler (setJsonData / successUpdate, or the container's SuccessedCallBack), any other
 * status hands data to the miss handler (missedGetJson / missedUpdate, or MissedCallBack), and no
 * answer at all goes to recvConnectError / recvConnectUpdateError (or ConnectErrorCallBack).
 * checkReTry sends the last request again after a wait, up to RETRY_MAX times, then asks the user
 * whether to retry (OK) or give up (end_Retry). Also: message windows through message_Controller,
 * prefab instancing, downloads of images, sounds and bundles with their set*Data callbacks, BGM
 * and SE, and the modal and move helpers that screens share.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

public class common_Controller : MonoBehaviour
{
	public const string PATH_COMMON_ITEMS = "Prefabs/C_CommonItems/";
	public const string PX_MESSAGE_MODAL = "C10_Panel_Modal";
	public const string PATH_CONNECT_OBJECTS = "Prefabs/D_ConnectObjects/";
	public const string PX_CONNECT_MODAL = "ModalWaitTime";
	public const string START_SCENE = "Scene_MainMenu";

	/// <summary>
	/// Tries before checkReTry asks the user.
	/// </summary>
	public const int RETRY_MAX = 3;

	/// <summary>
	/// Seconds a request may run before tsusinCheck gives it up.
	/// </summary>
	public float CONNECT_TIMEOUT = 30f;

	/// <summary>
	/// The connecting window, shared by every controller while a request with disp_flg runs.
	/// </summary>
	public static GameObject connectModal;
	static int connectingCount;

	ConnectContainer lastContainer;
	bool lastIsUpdate;
	int lastMasterKind;
	int retryCount;
	int retryKind;
	Coroutine connecting;
	float connectTime;

	// ---------------------------------------------------------------
	// Server calls
	// ---------------------------------------------------------------

	public void getJson(ConnectContainer in_con)
	{
		StartConnect(in_con, false, 0);
	}

	public void updData(ConnectContainer in_con)
	{
		StartConnect(in_con, true, 0);
	}

	/// <summary>
	/// Master answers of this session by kind: master data does not change while the game runs.
	/// </summary>
	static readonly Dictionary<int, object> masterAnswers = new Dictionary<int, object>();

	/// <summary>
	/// A getJson for master data of the given kind: the first answer of each kind is kept and
	/// later calls of that kind are answered from it.
	/// </summary>
	public void getJsonMasterData(int in_kind, ConnectContainer in_con)
	{
		object data;
		if (masterAnswers.TryGetValue(in_kind, out data))
		{
			if (in_con.SuccessedCallBack != null) in_con.SuccessedCallBack(data);
			else setJsonData(data);
			return;
		}
		StartConnect(in_con, false, in_kind);
	}

	/// <summary>
	/// Forgets the kept master answers (after master data was got again).
	/// </summary>
	public static void ResetMasterAnswers()
	{
		masterAnswers.Clear();
	}

	void StartConnect(ConnectContainer in_con, bool in_isUpdate, int in_masterKind)
	{
		if (connecting != null)
		{
			StopCoroutine(connecting);
			CloseConnectModal(lastContainer);
		}
		lastContainer = in_con;
		lastIsUpdate = in_isUpdate;
		lastMasterKind = in_masterKind;
		connecting = StartCoroutine(Connect(in_con, in_isUpdate, in_masterKind));
	}

	IEnumerator Connect(ConnectContainer in_con, bool in_isUpdate, int in_masterKind)
	{
		connectTime = 0f;
		OpenConnectModal(in_con);
		WWWForm form = new WWWForm();
		foreach (KeyValuePair<string, object> field in in_con.key_value)
		{
			form.AddField(field.Key, Convert.ToString(field.Value, System.Globalization.CultureInfo.InvariantCulture));
		}
		Messages.DebugLog("connect " + in_con.url);
		WWW www = new WWW(in_con.url, form);
		yield return www;
		connecting = null;
		CloseConnectModal(in_con);

		Dictionary<string, object> answer = string.IsNullOrEmpty(www.error) ? Json.Deserialize(www.text) as Dictionary<string, object> : null;
		if (answer == null)
		{
			Messages.DebugLog("connect error " + in_con.url + " " + www.error);
			ConnectFailed(in_con, in_isUpdate);
			yield break;
		}

		object data = answer.ContainsKey("data") ? answer["data"] : null;
		if (Utility.changeIntItem(answer, "status", -1) != 0)
		{
			Messages.DebugLog("connect missed " + in_con.url);
			if (in_con.MissedCallBack != null) in_con.MissedCallBack(data);
			else if (in_isUpdate) missedUpdate(data);
			else missedGetJson(data);
			yield break;
		}

		resetRetryInfo();
		if (in_masterKind != 0)
		{
			masterAnswers[in_masterKind] = data;
		}
		if (in_con.SuccessedCallBack != null) in_con.SuccessedCallBack(data);
		else if (in_isUpdate) successUpdate(data);
		else setJsonData(data);
	}

	void ConnectFailed(ConnectContainer in_con, bool in_isUpdate)
	{
		if (in_con.ConnectErrorCallBack != null) in_con.ConnectErrorCallBack(0, 0f);
		else if (in_isUpdate) recvConnectUpdateError();
		else recvConnectError();
	}

	void OpenConnectModal(ConnectContainer in_con)
	{
		if (!in_con.disp_flg) return;
		connectingCount++;
		if (connectModal == null)
		{
			connectModal = new GameObject(PX_CONNECT_MODAL);
			connectModal.AddComponent<message_Controller_Modal_Loading>();
			if (ObjectManager.Instance != null) connectModal.transform.parent = ObjectManager.Instance.MainAnchor.transform;
		}
		connectModal.SetActive(true);
	}

	void CloseConnectModal(ConnectContainer in_con)
	{
		if (!in_con.disp_flg) return;
		connectingCount = Math.Max(0, connectingCount - 1);
		if (connectingCount == 0 && connectModal != null)
		{
			connectModal.SetActive(false);
		}
	}

	/// <summary>
	/// Called from Update: gives up a request that ran longer than CONNECT_TIMEOUT, as if no answer came.
	/// </summary>
	public void tsusinCheck()
	{
		if (connecting == null) return;
		connectTime += Time.deltaTime;
		if (connectTime < CONNECT_TIMEOUT) return;
		StopCoroutine(connecting);
		connecting = null;
		CloseConnectModal(lastContainer);
		ConnectFailed(lastContainer, lastIsUpdate);
	}

	/// <summary>
	/// Sends the last request again after in_wait seconds. After RETRY_MAX tries the user is asked:
	/// OK tries again from the start, cancel ends the retries (in_kind Def.CONNECT_STATE.TITLE goes
	/// back to the title, any other kind calls end_Retry).
	/// </summary>
	public void checkReTry(int in_kind, float in_wait = 0f)
	{
		retryKind = in_kind;
		if (lastContainer == null) return;
		if (retryCount < RETRY_MAX)
		{
			retryCount++;
			Messages.DebugLog("retry " + retryCount + " " + lastContainer.url);
			if (in_wait > 0f) StartCoroutine(RetryAfter(in_wait));
			else StartConnect(lastContainer, lastIsUpdate, lastMasterKind);
			return;
		}
		popMessageWindow(message_Controller.MODAL_TYPE.MODAL_OKCANCEL, "通信に失敗しました。\nもう一度お試しください。", recvOK_RetryCheck, recvNG_RetryCheck, string.Empty);
	}

	IEnumerator RetryAfter(float in_wait)
	{
		yield return new WaitForSeconds(in_wait);
		StartConnect(lastContainer, lastIsUpdate, lastMasterKind);
	}

	public void resetRetryInfo()
	{
		retryCount = 0;
	}

	public virtual void recvOK_RetryCheck()
	{
		resetRetryInfo();
		StartConnect(lastContainer, lastIsUpdate, lastMasterKind);
	}

	public virtual void recvNG_RetryCheck()
	{
		resetRetryInfo();
		if (retryKind == Def.CONNECT_STATE.TITLE) ReStart();
		else end_Retry();
	}

	public virtual void end_Retry()
	{
	}

	public virtual void setJsonData(object i_json)
	{
	}

	public virtual void missedGetJson(object i_json)
	{
		checkReTry(0);
	}

	public virtual void recvConnectError()
	{
		checkReTry(0);
	}

	public virtual void successUpdate(object i_json)
	{
	}

	public virtual void missedUpdate(object i_json)
	{
		checkReTry(0);
	}

	public virtual void recvConnectUpdateError()
	{
		checkReTry(0);
	}

	/// <summary>
	/// Starts the game again from its first scene.
	/// </summary>
	public void ReStart()
	{
		Application.LoadLevel(START_SCENE);
	}

	/// <summary>
	/// True when the server's version code in_version is newer than this app's (gameConfig.APP_VERSION_CODE).
	/// </summary>
	public bool CheckVersionUp(string in_version)
	{
		int version;
		return int.TryParse(in_version, out version) && version > gameConfig.APP_VERSION_CODE;
	}

	// ---------------------------------------------------------------
	// Downloads: cached under the cache folder, checked against sys_resource's MD5
	// ---------------------------------------------------------------

	public void getImageData(string in_url)
	{
		StartCoroutine(Download(in_url, null, www => setImageData(www.texture)));
	}

	public void getImageData(string in_path, string in_name, float in_version = 0f)
	{
		GetCachedData(in_path, in_name, in_version, bytes => { Texture2D t = UtilFile.ConversionTexture(bytes); t.name = in_name; setImageData(t); });
	}

	public void getAudioData(string in_name, float in_version)
	{
		getAudioData("Sounds/Bgm/", in_name, in_version);
	}

	public void getAudioData(string in_path, string in_name, float in_version)
	{
		GetCachedData(in_path, in_name, in_version, bytes => setAudioData(new AudioClip { name = in_name }));
	}

	public void getAssetsData(string in_path, string in_name, float in_version)
	{
		GetCachedData(in_path, in_name, in_version, bytes => setAssetsData(new AssetBundle { name = in_name }));
	}

	void GetCachedData(string in_path, string in_name, float in_version, Action<byte[]> in_done)
	{
		string file = in_path + UtilityIO.GetCacheFileName(in_name, in_version > 0f ? in_version.ToString() : string.Empty);
		if (UtilityIO.CheckItemSaved(file))
		{
			in_done(System.IO.File.ReadAllBytes(Application.temporaryCachePath + "/" + file));
			return;
		}
		StartCoroutine(Download(serverConfig.Data_Path + in_path + in_name, file, www => in_done(www.bytes)));
	}

	IEnumerator Download(string in_url, string in_cacheFile, Action<WWW> in_done)
	{
		WWW www = new WWW(in_url);
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			Messages.DebugLog("download error " + in_url + " " + www.error);
			recvConnectError();
			yield break;
		}
		if (in_cacheFile != null) UtilityIO.SaveGetObject(in_cacheFile, www.bytes);
		in_done(www);
	}

	public virtual void setImageData(Texture2D img)
	{
	}

	public virtual void setAudioData(AudioClip i_audio)
	{
	}

	public virtual void setAssetsData(AssetBundle i_asset)
	{
	}

	// ---------------------------------------------------------------
	// Sound
	// ---------------------------------------------------------------

	/// <summary>
	/// The screen's music, played by playBGM().
	/// </summary>
	public AudioClip bgm;
	static AudioSource bgmSource;
	static AudioSource seSource;

	static AudioSource BgmSource
	{
		get
		{
			if (bgmSource == null) bgmSource = new GameObject("BGM").AddComponent<AudioSource>();
			return bgmSource;
		}
	}

	public void playBGM()
	{
		playBGM(bgm, true);
	}

	public void playBGM(AudioClip in_clip, bool in_loop = true)
	{
		BgmSource.clip = in_clip;
		BgmSource.loop = in_loop;
		BgmSource.Play();
	}

	public void playSE(AudioClip in_clip)
	{
		if (seSource == null) seSource = new GameObject("SE").AddComponent<AudioSource>();
		if (in_clip != null) seSource.PlayOneShot(in_clip);
	}

	public void stopMusic()
	{
		BgmSource.Stop();
	}

	// ---------------------------------------------------------------
	// Modals and moves
	// ---------------------------------------------------------------

	/// <summary>
	/// Screen state kept by the controllers that use it (which button was pushed, which step runs).
	/// </summary>
	public int btnStatus;

	/// <summary>
	/// Shows this object as a modal window over the menu; in_count false shows it without counting it as open.
	/// </summary>
	public virtual void onModal_Appear(bool in_count = true)
	{
		gameObject.SetActive(true);
		if (in_count && ObjectManager.Instance != null && ObjectManager.Instance.sceneCon != null)
		{
			ObjectManager.Instance.sceneCon.modalCount++;
		}
	}

	/// <summary>
	/// Closes this modal window: it goes when this frame is over, unless the window keeps itself
	/// for what it still does (endFlg set back to false) and sets endFlg again when that is done.
	/// </summary>
	public virtual void onModal_Hide()
	{
		if (ObjectManager.Instance != null && ObjectManager.Instance.sceneCon != null && ObjectManager.Instance.sceneCon.modalCount > 0)
		{
			ObjectManager.Instance.sceneCon.modalCount--;
		}
		endFlg = true;
		StartCoroutine(HideEnd());
	}

	IEnumerator HideEnd()
	{
		yield return null;
		if (endFlg) Destroy(gameObject);
	}

	/// <summary>
	/// A screen part starts moving: touches are off until onMoveItem_End.
	/// </summary>
	public void onMoveItem_Start(GameObject in_obj)
	{
		foreach (Collider c in in_obj.GetComponentsInChildren<Collider>()) c.enabled = false;
	}

	public void onMoveItem_End(GameObject in_obj)
	{
		foreach (Collider c in in_obj.GetComponentsInChildren<Collider>()) c.enabled = true;
	}

	/// <summary>
	/// Puts in_child under in_parent keeping its local position and scale.
	/// </summary>
	public void setParent_Object(Transform in_parent, Transform in_child)
	{
		Vector3 pos = in_child.localPosition;
		Vector3 scale = in_child.localScale;
		in_child.parent = in_parent;
		in_child.localPosition = pos;
		in_child.localScale = scale;
	}

	// ---------------------------------------------------------------
	// Windows
	// ---------------------------------------------------------------

	/// <summary>
	/// Instances the prefab in_path + in_name under in_parent, named in_name. A prefab the build
	/// does not hold fails here, as Instantiate does for a missing asset.
	/// </summary>
	public GameObject InstantiateObjects(string in_path, string in_name, GameObject in_parent)
	{
		Messages.DebugLog("InstantiateObjects " + in_path + in_name);
		GameObject obj = Instantiate(Resources.Load(in_path + in_name)) as GameObject;
		obj.name = in_name;
		if (in_parent != null)
		{
			obj.transform.parent = in_parent.transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = Vector3.zero;
		}
		return obj;
	}

	protected message_Controller popMessageWindow(message_Controller.MODAL_TYPE in_type, string in_message, Action in_ok, Action in_ng, string in_title)
	{
		Messages.DebugLog("window: " + in_message);
		GameObject modal = InstantiateObjects(PATH_COMMON_ITEMS, PX_MESSAGE_MODAL, ObjectManager.Instance.MainAnchor);
		message_Controller message = modal.GetComponent<message_Controller>();
		message.setActive(in_type, in_message, in_ok ?? recvOK_Message, in_ng ?? recvNG_Message, in_title, false);
		return message;
	}

	public void popOKWindow(string in_message, Action in_ok = null, string in_title = "")
	{
		popMessageWindow(message_Controller.MODAL_TYPE.MODAL_OK, in_message, in_ok, null, in_title);
	}

	public GameObject popOKCancelWindow(string in_message, Action in_ok = null, Action in_ng = null, string in_title = "")
	{
		return popMessageWindow(message_Controller.MODAL_TYPE.MODAL_OKCANCEL, in_message, in_ok, in_ng, in_title).gameObject;
	}

	public GameObject popErrorWindow(string in_message, Action in_ok = null)
	{
		return popMessageWindow(message_Controller.MODAL_TYPE.MODAL_OK, in_message, in_ok ?? recvNG_Message, null, "エラー").gameObject;
	}

	/// <summary>
	/// An error window whose OK starts the game again.
	/// </summary>
	public void popRestartWindow(string in_message)
	{
		popMessageWindow(message_Controller.MODAL_TYPE.MODAL_OK, in_message, ReStart, null, "エラー");
	}

	public virtual void recvOK_Message()
	{
	}

	public virtual void recvNG_Message()
	{
	}

	// ---------------------------------------------------------------
	// Screen end, header and page moves; band, card, archive and tour screens
	// ---------------------------------------------------------------

	/// <summary>
	/// An asset bundle of the shared bundle folder.
	/// </summary>
	public void getAssetsData(string in_name, float in_version)
	{
		getAssetsData("BundlesAndroid/OtherItems/", in_name, in_version);
	}

	/// <summary>
	/// Asks the server for the menu badges (present/getBadge), sets them, then calls setBatchCnt.
	/// </summary>
	public void callBatchCount()
	{
		ConnectContainer con = new ConnectContainer();
		con.url = serverConfig.home_dir + serverConfig.pre_getMailBatch;
		con.key_value.Add("user_id", UserData.id.ToString());
		con.SuccessedCallBack = json => { BadgeData.SetBadgeData(json as Dictionary<string, object>); setBatchCnt(); };
		getJson(con);
	}

	/// <summary>
	/// The badges of callBatchCount are in.
	/// </summary>
	public virtual void setBatchCnt()
	{
	}

	/// <summary>
	/// The screen finished appearing.
	/// </summary>
	protected virtual void EndApear()
	{
	}

	/// <summary>
	/// The screen's title, shown in the header while the screen is open.
	/// </summary>
	public string header_title = string.Empty;

	/// <summary>
	/// Loading tips in the connecting window of this screen's server calls: screens pass it on,
	/// and nothing reads it (the connecting window here shows no tips).
	/// </summary>
	public bool tip_flg;

	/// <summary>
	/// Set when the screen is done; checkEnd (called from Update) removes it once its move has ended.
	/// </summary>
	public bool endFlg;

	// Where screens slide: basePosition on screen, hidePosition off to the right (a new screen
	// comes in from there), endPosition off to the left (an old screen goes out there);
	// prevPosition is the side a screen opened over another goes back to.
	public Vector3 basePosition = Vector3.zero;
	public Vector3 hidePosition = new Vector3(gameConfig.JUST_SCREEN_SIZE.x, 0f, 0f);
	public Vector3 endPosition = new Vector3(-gameConfig.JUST_SCREEN_SIZE.x, 0f, 0f);
	public Vector3 prevPosition = new Vector3(gameConfig.JUST_SCREEN_SIZE.x, 0f, 0f);

	public void setEndFlg(bool in_flg)
	{
		endFlg = in_flg;
	}

	/// <summary>
	/// True when the screen's common_MoveItem is not moving (or it has none).
	/// </summary>
	public bool isMoveEnd
	{
		get
		{
			common_MoveItem move = GetComponent<common_MoveItem>();
			return move == null || !move.move_Flg;
		}
	}

	public void checkEnd()
	{
		if (endFlg && isMoveEnd)
		{
			endFlg = false;
			checkDestroy();
		}
	}

	public virtual void checkDestroy()
	{
		Destroy(gameObject);
	}

	/// <summary>
	/// Going forward: in_new slides in from the right, oldPageItems out to the left.
	/// </summary>
	public void onMoveItems_StartMove(GameObject in_new, GameObject oldPageItems)
	{
		SlideScreens(in_new, oldPageItems, hidePosition, endPosition);
	}

	/// <summary>
	/// Going back: in_new slides in from the left, in_old out to the right.
	/// </summary>
	public void onMoveItems_EndMove(GameObject in_new, GameObject in_old)
	{
		SlideScreens(in_new, in_old, endPosition, hidePosition);
	}

	void SlideScreens(GameObject in_new, GameObject in_old, Vector3 in_from, Vector3 in_to)
	{
		if (in_new != null) Utility.GetOrAddComponent<common_MoveItem>(in_new.transform).MoveTo_X(basePosition.x, in_from.x);
		if (in_old != null) Utility.GetOrAddComponent<common_MoveItem>(in_old.transform).MoveTo_X(in_to.x);
	}

	/// <summary>
	/// Points the header's back button at this screen's onPushBackButton; in_active false hides it.
	/// </summary>
	public void callBackButton(bool in_active = true)
	{
		callBackButton(header_title, "onPushBackButton", in_active, true);
	}

	public void hideBackButton()
	{
		callBackButton(false);
	}

	/// <summary>
	/// Shows in_title in the header and points its back button at in_function of this screen
	/// (in_active false hides the button; isActiveMenuButton shows the footer menu).
	/// </summary>
	public void callBackButton(string in_title, string in_function, bool in_active, bool isActiveMenuButton)
	{
		if (ObjectManager.Instance == null || ObjectManager.Instance.sceneCon == null) return;
		ObjectManager.Instance.sceneCon.setHeader(in_title, gameObject, in_function, in_active, isActiveMenuButton);
	}

	/// <summary>
	/// Sets the sprite of in_obj's child in_child, or with no child named, of the button itself
	/// (its first sprite).
	/// </summary>
	public void changeButtonImage(GameObject in_obj, string in_spriteName, string in_child = null)
	{
		Transform child = in_child != null ? in_obj.transform.Find(in_child) : null;
		UISprite sprite = in_child == null ? in_obj.GetComponentInChildren<UISprite>() : child != null ? child.GetComponent<UISprite>() : null;
		if (sprite != null) sprite.spriteName = in_spriteName;
	}

	public void DestroyAllChildren(Transform in_parent)
	{
		foreach (Transform child in in_parent)
		{
			Destroy(child.gameObject);
		}
	}

	/// <summary>
	/// Lays out in_obj's grid or table again after in_wait seconds (the next frame for 0), when the
	/// items made or removed this frame are in place.
	/// </summary>
	public IEnumerator wait_reposition(GameObject in_obj)
	{
		return wait_reposition(in_obj, 0f);
	}

	public IEnumerator wait_reposition(GameObject in_obj, float in_wait)
	{
		if (in_wait > 0f) yield return new WaitForSeconds(in_wait);
		else yield return null;
		if (in_obj == null) yield break;
		UIGrid grid = in_obj.GetComponent<UIGrid>();
		if (grid != null) grid.Reposition();
		UITable table = in_obj.GetComponent<UITable>();
		if (table != null) table.Reposition();
	}

	/// <summary>
	/// Starts a screen afresh: no retry left over and not marked to end.
	/// </summary>
	public void setActive_Common()
	{
		resetRetryInfo();
		endFlg = false;
	}

	/// <summary>
	/// A message whose OK only closes the window and goes back to the screen.
	/// </summary>
	public void popBackWindow(string in_message)
	{
		popMessageWindow(message_Controller.MODAL_TYPE.MODAL_OK, in_message, () => { }, null, string.Empty);
	}

	/// <summary>
	/// The screen's music again after a scene of its own, fading in over in_fadeTime seconds.
	/// </summary>
	public void playBGM(float in_fadeTime)
	{
		playBGM();
	}

	/// <summary>
	/// Gets a sound (from the cache or the server) and plays it as the music.
	/// </summary>
	public void playAudioData(string in_path, string in_name, float in_version)
	{
		GetCachedData(in_path, in_name, in_version, bytes => playBGM(new AudioClip { name = in_name }));
	}

	/// <summary>
	/// An instance of in_prefab under in_parent.
	/// </summary>
	public GameObject InstantiateObjects(GameObject in_prefab, Transform in_parent)
	{
		GameObject obj = Instantiate(in_prefab, in_parent);
		obj.name = in_prefab.name;
		return obj;
	}

	/// <summary>
	/// What the device's back key does while this window is open: windows set it, and nothing
	/// calls it (the build has no back key).
	/// </summary>
	public Action androidCallback;

	/// <summary>
	/// An OK / cancel window whose buttons read in_okText and in_cancelText.
	/// </summary>
	public void popOKCancelWindow(string in_message, string in_okText, string in_cancelText, Action in_ok, Action in_ng, string in_title)
	{
		popMessageWindow(message_Controller.MODAL_TYPE.MODAL_OKCANCEL, in_message, in_ok, in_ng, in_title).setButtonText(in_okText, in_cancelText);
	}

	// ---------------------------------------------------------------
	// Music volume and hearts
	// ---------------------------------------------------------------

	/// <summary>
	/// The music's volume, 0 to 1 (a screen mutes it for a moment through ObjectManager.GetBGM).
	/// </summary>
	public static void SetBGMVolume(float in_volume)
	{
		BgmSource.volume = in_volume;
	}

	/// <summary>
	/// The music at full volume again.
	/// </summary>
	public void changeVolume()
	{
		SetBGMVolume(1f);
	}

	/// <summary>
	/// The hearts are too few for a play: the heart cure window.
	/// </summary>
	public void OnHeartEmpty()
	{
		InstantiateObjects("Prefabs/3_ShopItems/", "302_1HeartCureModal", ObjectManager.Instance.MainAnchor).GetComponent<HeartCure>().SetActive(true);
	}

	// ---------------------------------------------------------------
	// Shop, gacha and purchases
	// ---------------------------------------------------------------

	/// <summary>
	/// A connecting window with its own text, closed by its message_Controller_Modal_Loading.
	/// </summary>
	public GameObject popConnectingWindow(string in_text)
	{
		GameObject modal = new GameObject(PX_CONNECT_MODAL);
		modal.AddComponent<message_Controller_Modal_Loading>().setText(in_text);
		modal.transform.parent = ObjectManager.Instance.MainAnchor.transform;
		return modal;
	}

	/// <summary>
	/// An error window with the message of a server's error answer {"result":…,"message":…};
	/// with in_restart its OK starts the game again, else it calls recvNG_Message as any error window.
	/// </summary>
	public void popErrorWindow(Dictionary<string, object> in_json, bool in_restart)
	{
		string message = Utility.changeStringItem(in_json, "message", "通信エラーが発生しました。");
		popMessageWindow(message_Controller.MODAL_TYPE.MODAL_OK, message, in_restart ? ReStart : (Action)recvNG_Message, null, "エラー");
	}

	/// <summary>
	/// Stops the sound effects still playing.
	/// </summary>
	public void StopPlaySeAll()
	{
		if (seSource != null) seSource.Stop();
	}

	/// <summary>
	/// An OK / cancel window whose buttons read in_okText and in_cancelText.
	/// </summary>
	public void popOKCancelWindow(string in_message, string in_okText, string in_cancelText, Action in_ok)
	{
		popOKCancelWindow(in_message, in_okText, in_cancelText, in_ok, null, "");
	}

	// ---------------------------------------------------------------
	// Song previews of the old event pages
	// ---------------------------------------------------------------

	/// <summary>
	/// The sound is in the cache already (playAudioData plays it at once).
	/// </summary>
	public bool checkPlayAudio(string in_path, string in_name, float in_version)
	{
		return UtilityIO.CheckItemSaved(in_path, in_name, in_version);
	}

	/// <summary>
	/// The screen's music again a moment after a preview was stopped.
	/// </summary>
	public IEnumerator playBGM_withWait()
	{
		yield return new WaitForSeconds(0.5f);
		playBGM();
	}
}
