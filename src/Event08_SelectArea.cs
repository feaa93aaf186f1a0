/*
 * Shows the Event08 area list. On activation it reads the event data from the owning
 * Event08_PageController and requests the jacket atlas bundle. When the bundle arrives,
 * setAssetsData builds one button per area under parentAreaList. Picking a button stores the area
 * on the controller and asks the sequencer for the stage page.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>.
/// アニメ☆オンイベントエリア選択画面クラス.
/// </summary>
public class Event08_SelectArea : ReleaseEventTypePageBase
{
	public const string PREFAB_NAME = "Event08_SelectArea";

	/// <summary>
	/// エリア一覧を管理するオブジェクト
	/// </summary>
	public GameObject parentAreaList = null;

	/// <summary>
	/// アニメ☆オンイベントエリア情報一覧
	/// </summary>
	private Event08_EventData animeEventInfo;

	/// <summary>
	/// ジャケット画像 アトラス
	/// </summary>
    private UIAtlas jacketAtlas;

	/// <summary>
	/// 初期化.
	/// </summary>
	public override void SetActive(PageSequencerBase in_sequencer)
	{
		base.SetActive(in_sequencer);

		animeEventInfo = (sequencer as Event08_PageController).animeEventInfo;
		// The list is built only once the bundle is delivered to setAssetsData.
		getAssetsData("BundlesAndroid/OtherItems/", "JacketAtlas.unity3d", OptionData.i_version);
	}

    /// <summary>
    /// OnFinishLoading後の非同期処理で使う
    /// </summary>
    /// <param name="i_asset"></param>
    public override void setAssetsData(UnityEngine.AssetBundle i_asset)
    {
		var icons_jacket = i_asset.Load("icons_Jacket") as GameObject;
		jacketAtlas = icons_jacket.GetComponent<UIAtlas>();
		// Replaces the atlas material's shader with one loaded from Resources.
		jacketAtlas.spriteMaterial.shader = Resources.Load("Shader/TransparentColored") as Shader;

		CreateAreaList();
    }

	/// <summary>
	/// エリアリスト生成.
	/// </summary>
	private void CreateAreaList()
	{
		foreach (KeyValuePair<int, Event08_AreaInfo> areaInfo in animeEventInfo.areaList)
		{
			Event08_AreaInfo _areaInfo = areaInfo.Value;

			GameObject insObject = InstantiateObjects("Prefabs/2_TourEventItem/ReleaseEvent/Event08/", "Event08_AreaButton", parentAreaList);
            // Names use sort_id padded to four digits, so they compare in sort_id order. For
            // example, sort_id 12 gives "0012_AreaButton".
            insObject.name = _areaInfo.sort_id.ToString().PadLeft(4, '0') + "_AreaButton";
			Event08_AreaButton button = insObject.GetComponent<Event08_AreaButton>();
			button.SetActive(jacketAtlas, _areaInfo, OnSelectArea);
		}

		UIGrid gridCon = parentAreaList.GetComponent<UIGrid>();
		if (gridCon != null)
		{
			// Repositions the children only if a UIGrid is attached.
			gridCon.Reposition();
		}
	}

	/// <summary>
	/// エリア選択時イベント.
	/// </summary>
	private void OnSelectArea(EventAreaInfo _eventAreaInfo)
	{
		(sequencer as Event08_PageController).selectAreaInfo = _eventAreaInfo;
		// The area is stored on the controller first so the stage page can read it when it opens.
		pageSequencer.NextSequence((int)Event08_PageController.PageType.SELECT_STAGE);
	}
}
