/*
 * The hub on the first scene's root object "Anchor": the main menu controller, the anchor that
 * screens and windows are put under, the shared game data, the resource downloader
 * ("00_DownLoader") and the cache cleaner.
 */
using UnityEngine;

public class ObjectManager : MonoBehaviour
{
	public static ObjectManager Instance { get; private set; }

	public GameObject MainAnchor;
	public scene_Controller sceneCon;
	public DataManager dataManager;
	public common_Controller_DataDownLoad downloader;
	public DeleteDupFile deleteDupFile;

	void Awake()
	{
		Instance = this;
		MainAnchor = gameObject;
		if (sceneCon == null) sceneCon = GetComponent<scene_Controller>();
		dataManager = gameObject.AddComponent<DataManager>();
		deleteDupFile = gameObject.AddComponent<DeleteDupFile>();
		GameObject loader = new GameObject("00_DownLoader");
		loader.transform.parent = transform;
		downloader = loader.AddComponent<common_Controller_DataDownLoad>();
	}

	/// <summary>
	/// The open tour screens under the anchor, or null.
	/// </summary>
	public tour_Controller TourRoot
	{
		get { return MainAnchor.GetComponentInChildren<tour_Controller>(); }
	}

	public TourController TourRoot2
	{
		get { return MainAnchor.GetComponentInChildren<TourController>(); }
	}

	public GameObject TourEventRoot
	{
		get
		{
			TourEventController tourEvent = MainAnchor.GetComponentInChildren<TourEventController>();
			return tourEvent != null ? tourEvent.gameObject : null;
		}
	}

	/// <summary>
	/// The open band menu, if any.
	/// </summary>
	public BandController BandRoot
	{
		get { return FindObjectOfType<BandController>(); }
	}

	/// <summary>
	/// The open card menu, if any.
	/// </summary>
	public BromideController BromideRoot
	{
		get { return FindObjectOfType<BromideController>(); }
	}

	/// <summary>
	/// What the Android back key does on the open full-screen page.
	/// </summary>
	public static readonly AndroidBackButtonHandler androidBackButtonHandler = new AndroidBackButtonHandler();

	/// <summary>
	/// The open friend panel, or null.
	/// </summary>
	public GameObject FriendRoot
	{
		get
		{
			FriendController friend = MainAnchor.GetComponentInChildren<FriendController>();
			return friend != null ? friend.gameObject : null;
		}
	}

	/// <summary>
	/// The open release event screen under the anchor, or null.
	/// </summary>
	public GameObject ReleaseEventRoot
	{
		get
		{
			ReleaseEventController releaseEvent = MainAnchor.GetComponentInChildren<ReleaseEventController>();
			return releaseEvent != null ? releaseEvent.gameObject : null;
		}
	}

	/// <summary>
	/// The scene's server-call objects.
	/// </summary>
	public ConnectManager cnctManager
	{
		get { return Utility.GetOrAddComponent<ConnectManager>(transform); }
	}

	/// <summary>
	/// The open mission bingo, if any.
	/// </summary>
	public BingoPanelController BingoRoot
	{
		get { return FindObjectOfType<BingoPanelController>(); }
	}

	readonly BGMController bgmController = new BGMController();

	public BGMController GetBGM()
	{
		return bgmController;
	}
}
