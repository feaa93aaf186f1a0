/*
 * Top page for this event type that shows the title, the remaining time and the banner of the
 * event data held by the sequencer, which must be an Event08_PageController. isActive tracks
 * whether the page is shown, so Appear and Hide start their move animations only when the state
 * changes. The PV button asks for confirmation before opening the external page, and the detail
 * button opens a modal with the spot text.
 */
using System;
using UnityEngine;

public class Event08_BasePage : ReleaseEventTypePageBase
{
	public const string PREFAB_NAME = "Event08_BasePage";

	public UITexture textureAnimeBanner;
	public UILabel labelTitle;
	public UILabel labelTimeLimit;

	Boolean isActive;

	public override void SetActive( PageSequencerBase in_sequencer )
	{
		base.SetActive( in_sequencer );

		Event08_EventData animeEventInfo = ( ( Event08_PageController )sequencer ).animeEventInfo;

		// text‚ðƒZƒbƒg
		labelTitle.text = animeEventInfo.tour_spot_name;
		labelTimeLimit.text = animeEventInfo.GetTimeLimitText();

		// The banner is fetched by URL, and setImageData puts it on the banner texture; this page
		// requests only this one image.
		getImageData( animeEventInfo.banner_url );
		
		// Reset to false before Appear so that the appear animation runs on every SetActive.
		isActive = false;
		Appear();
	}

	public override void setImageData( Texture2D img )
	{
		textureAnimeBanner.mainTexture = img;
		textureAnimeBanner.MakePixelPerfect();
	}

	public void Appear()
	{
		if( isActive == false ){
			isActive = true;
			onMoveItem_Start( gameObject );
		}
	}

	public void Hide()
	{
		if( isActive == true ){
			isActive = false;
			onMoveItem_End( gameObject );
		}
	}

	void OnPvButton()
	{
		popOKCancelWindow( "アニメ公式ページへ移動します。", OpenPvPage, recvNG_Message );
	}

	void OpenPvPage()
	{
		string pvUrl = ( ( Event08_PageController )sequencer ).animeEventInfo.pv_url;
		Application.OpenURL( pvUrl );
	}

	void OnDetailButton()
	{
		// ƒEƒBƒ“ƒhƒE‚ðo‚·
		string detailText =  ( ( Event08_PageController )sequencer ).animeEventInfo.tour_spot_text;
		GameObject detailPrefab = InstantiateObjects( "Prefabs/2_TourEventItem/ReleaseEvent/Event08/", "Event08_DetailModal", gameObject);
		Event08_DetailModal detailWindow = detailPrefab.GetComponent<Event08_DetailModal>();
		detailWindow.SetActive( detailText );
	}
}
