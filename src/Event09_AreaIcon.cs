/*
 * Shows one area icon. SetActive fills and sizes the name label, shows the clear mark and requests
 * an open or closed icon image. When the image arrives, setImageData displays it, enables the
 * button and may start an area-release effect. Selection is ignored while that effect plays. Its
 * finish callback records the effect as played, re-allows selection and pops an "opened" message.
 */
using UnityEngine;
using System;

public class Event09_AreaIcon : common_Controller
{
	public new const string PREFAB_NAME = "Event09_AreaIcon";

	/// <summary>
	/// Combined with the area id and ".png"; for example, open area 3 loads "open_area_icon_3.png".
	/// </summary>
	private const string AREA_ICON_OPEN = "open_area_icon_";
	private const string AREA_ICON_CLOSE = "close_area_icon_";

	/// <summary>
	/// 解説画像.
	/// </summary>
	public UITexture textureAreaIcon;

	/// <summary>
	/// クリアアイコン.
	/// </summary>
	public GameObject objectClearIcon;

	/// <summary>
	/// ボタン.
	/// </summary>
	public UIButtonScale buttonScale;

	/// <summary>
	/// エリア名.
	/// </summary>
	public UILabel labelAreaName;

	/// <summary>
	/// エリア名背景.
	/// </summary>
	public UISprite spriteAreaNameBack;

	public EventAreaInfo areaInfo { get; protected set; }
	protected EventTypeInfo eventTypeInfo;
	protected EventBannerInfo eventBannerInfo;
	protected Action<EventAreaInfo> onSelectArea;
	/// <summary>
	/// True while the release effect plays; OnSelectArea ignores taps while it is set.
	/// </summary>
	protected bool isPlayEffect;

	/// <summary>
	/// 初期化.
	/// </summary>
	public void SetActive(EventAreaInfo _areaInfo, EventTypeInfo _eventTypeInfo, EventBannerInfo _eventBannerInfo, Action<EventAreaInfo> _onSelectArea)
	{
		areaInfo = _areaInfo;
		eventTypeInfo = _eventTypeInfo;
		eventBannerInfo = _eventBannerInfo;
		onSelectArea = _onSelectArea;
		isPlayEffect = false;

		// An empty name hides the name background instead of sizing it.
		if (areaInfo.area_name.Length > 0)
		{
			labelAreaName.text = areaInfo.area_name;

			Bounds labelareaName = NGUIMath.CalculateRelativeWidgetBounds(labelAreaName.transform);
			Vector3 localSclale = spriteAreaNameBack.transform.localScale;
			// The background width is the label's width times its x scale plus 10. For example, a
			// 120-wide label at scale 1 gives 130.
			localSclale.x = labelareaName.size.x * labelAreaName.transform.localScale.x + 10;
			spriteAreaNameBack.transform.localScale = localSclale;
		}
		else
		{
			spriteAreaNameBack.gameObject.SetActive(false);
		}

		// クリアしていたらチェックアイコンを表示.
		if (areaInfo.open_type != 2 && areaInfo.isClear)
		{
			objectClearIcon.SetActive(true);
		}

		string imageName = "";
		if (areaInfo.isOpen)
		{
			imageName = AREA_ICON_OPEN;
		}
		else
		{
			imageName = AREA_ICON_CLOSE;
		}
		imageName = imageName + areaInfo.event_area_id.ToString() + ".png";
		getImageData(eventBannerInfo.GetFilePath(), imageName, eventBannerInfo.version_id);
	}

	/// <summary>
	/// エリア解放演出.
	/// </summary>
	protected virtual void PlayEffect()
	{
		string resourceFileName = string.Empty;

		GameObject viewAnchor = ObjectManager.Instance.MainAnchor;
		Event06_ExtraAreaReleaseBase extraAreaRelease = null;

		// 野良の場合かつ開放演出を見ていな場合.
		if (areaInfo.open_type != 2 || !areaInfo.IsPlayAreaEffect(EventAreaInfo.AreaState.OPEN))
		{
			return;
		}

		// The MODE_2015_05_FIRST mode gets its own prefab; every other mode uses the common
		// effect.
		switch (eventTypeInfo.event_mode_id)
		{
			case Event09_PageController.MODE_2015_05_FIRST:
				// MEMO:予告の場合は演出を違うものに( 201505FIRST というのは第二クールの一弾のこと ).
				resourceFileName = Event09_ExtraAreaRelease_201505First.PREFAB_NAME;
				GameObject go201505First = InstantiateObjects(
												"Prefabs/2_TourEventItem/ReleaseEvent/Event09/", 
												resourceFileName, 
												viewAnchor);
				extraAreaRelease = go201505First.GetComponent<Event09_ExtraAreaRelease_201505First>();
				break;

			default:
				resourceFileName = "ExtraAreaRelease_Common";
				GameObject go = InstantiateObjects(
									"Prefabs/2_TourEventItem/ReleaseEvent/CommonEffect/", 
									resourceFileName, 
									viewAnchor);
				extraAreaRelease = go.GetComponent<ExtraAreaReleaseCommon>();
				break;
		}

		if (extraAreaRelease != null)
		{
			// isPlayEffect is set only when an effect component was found, so a missing component
			// leaves selection open.
			extraAreaRelease.SetActive(OnExtraEffectFinished, eventBannerInfo, eventTypeInfo.event_mode_id);
			isPlayEffect = true;
		}
	}

	public override void setImageData(Texture2D img)
	{
		textureAreaIcon.mainTexture = img;
		textureAreaIcon.MakePixelPerfect();

		// Button scaling is enabled only after the image is shown.
		buttonScale.enabled = true;
		
		PlayEffect();
	}

	/// <summary>
	/// エリア選択時.
	/// </summary>
	private void OnSelectArea()
	{
		if (isPlayEffect)
		{
			return;
		}

		if (onSelectArea != null)
		{
			onSelectArea(areaInfo);
		}
	}

	protected void OnExtraEffectFinished()
	{
		// Records the effect as played before re-allowing selection.
		areaInfo.SetPlayAreaEffectFinish();
		isPlayEffect = false;
		string message = areaInfo.area_name + "が開放されました。";

		popOKWindow(message);
	}
}
