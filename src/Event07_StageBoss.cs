/*
 * Boss stage page for this event type. After the base page setup it requests the jacket atlas
 * asset bundle, and only when setAssetsData receives that bundle does it build the boss quest
 * button and the boss banner, both of which read the user's event info. Selecting a quest tags the
 * stage with the event type before the stage is handed to the sequencer.
 */
using UnityEngine;

public class Event07_StageBoss : Event07_SelectPageBase , IEventQuestButton
{
	public const string PREFAB_NAME = "Event07_StageBoss";

	/*	ƒ{ƒX‰æ‘œ	*/
	public CreateBanner bossBanner;
	/// <summary>
	/// Filled in setAssetsData and null until the bundle has loaded, so the select list can only be
	/// built after that.
	/// </summary>
	protected UIAtlas jacketAtlas;

	public override void SetActive( PageSequencerBase in_pageSequencer )
	{
		base.SetActive( in_pageSequencer );

		getAssetsData( "BundlesAndroid/OtherItems/", "JacketAtlas.unity3d", OptionData.i_version );
	}


	/*	ƒXƒe[ƒWƒZƒŒƒNƒgƒ{ƒ^ƒ“¶ / ƒe[ƒuƒ‹	*/
	protected virtual void CreateSelectList()
	{
		// The as-cast yields null unless this type's user info is an Event07_UserInfo.
		Event07_UserInfo userEventInfo = eventTypeInfo.userEventInfo as Event07_UserInfo;

		GameObject objectSelectList = InstantiateObjects( "Prefabs/2_TourEventItem/ReleaseEvent/Common/", "EventQuestBossButton", objectParentSelectList);
		CreateEventBossButton selectList = objectSelectList.GetComponent<CreateEventBossButton>();
		selectList.SetActive( this, eventInfo, 0, jacketAtlas, eventType, userEventInfo.bossStage );
	}

	/*	ƒ{ƒX¶¬—p	*/
	protected virtual void CreateBossBanner()
	{
		Event07_UserInfo userEventInfo = eventTypeInfo.userEventInfo as Event07_UserInfo;
		// The file name is built from the boss image name, e.g. "boss01" gives
		// "BossBanner_boss01.png".
		string imageFix = "BossBanner_";	// ƒCƒxƒ“ƒg‚²‚Æ‚É¶¬‚·‚é—p
		imageFix += userEventInfo.bossInfo.getImageName();
		imageFix += ".png";
		bossBanner.SetActive( eventInfo.GetFilePath(), imageFix, eventBannerInfo.version_id );
	}

	/*	J‚èÔ‚µŽæ“¾æ(AssetBundleƒ}ƒl[ƒWƒƒ[‚ÌŽž)	*/
	public override void setAssetsData( AssetBundle in_asset )
	{
		GameObject prefabObject = (GameObject)in_asset.Load("icons_Jacket");
		jacketAtlas = prefabObject.GetComponent<UIAtlas>();
		// The shader of the atlas material is replaced with one loaded from Resources before the
		// atlas is used.
		jacketAtlas.spriteMaterial.shader = (Shader)Resources.Load("Shader/TransparentColored");

		// This runs after jacketAtlas has been assigned, because the select list receives the
		// atlas.
		CreateSelectList();
		CreateBossBanner();
	}

	public void OnStageEnded()
	{
		if( eventInfo.IsEventClose() == true ){
			sequencer.OnEventEnded();
		}else{
			popOKWindow( "配信期間が終了しています。" );
		}
	}

	public void OnStageRankingButton()
	{}

	// ƒXƒe[ƒWƒZƒŒƒNƒgƒ{ƒ^ƒ“‰Ÿ‰º
	public virtual void OnQuestSelectButton( StageInfoBase in_selectStage )
	{
		// ŠÇ——p‚Ìƒrƒ…[‚É‰½‚©‚µ‚çƒCƒxƒ“ƒg‚Ìî•ñ‚ðŽ‚½‚¹‚é
		in_selectStage.event_type = (int)eventType;
		// The stage carries the event type when it reaches the sequencer.
		sequencer.OnStageSelect( in_selectStage );
	}
}
