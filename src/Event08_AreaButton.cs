/*
 * Button for one area in the area list. SetActive stores the area and a selection callback, then
 * fills the jacket sprite, band name and music title from the first stage of the area. Tapping the
 * button hands the stored area back through the callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Event08_AreaButton : common_Controller
{
	public const string PREFAB_NAME = "Event08_AreaButton";

	/*	ƒIƒuƒWƒFƒNƒg	*/
	public UISprite spriteJacket;
	public UILabel labelBandName;
	public UILabel labelMusicName;

	/*	ƒƒ“ƒoƒ[•Ï”	*/
	EventAreaInfo eventAreaInfo;
	Action<EventAreaInfo> onSelectArea;

	/*	Š‚è“–‚Ä¡‚è	*/
	public void SetActive( UIAtlas in_bandJacketAtlas, EventAreaInfo in_areaInfo, Action<EventAreaInfo> in_onSelectArea )
	{
		eventAreaInfo = in_areaInfo;
		onSelectArea = in_onSelectArea;

		// “G‚Ì—v‘f‚ðŽæ“¾
		ReleaseEventStageInfo stageInfo = null;
		// Takes only the first entry enumerated from the stage dictionary; for an area with no
		// stages the sprite and labels are left untouched.
		foreach( KeyValuePair<int, ReleaseEventStageInfo> val in  eventAreaInfo.eventStageList ){
			stageInfo = val.Value;
			break;
		}

		if( stageInfo != null ){
			// The indexers require the stage's band_id and music_id to be present in BandData and
			// MusicData.
			BandInfo band = BandData.bandList[ stageInfo.band_id ];
			MusicInfo music = MusicData.musicList[ stageInfo.music_id ];

			// ƒWƒƒƒPƒbƒgŽæ“¾
			spriteJacket.atlas = in_bandJacketAtlas;
			spriteJacket.spriteName = music.jacket_name;

			// ƒoƒ“ƒhEƒeƒ“ƒ|–¼
			labelBandName.text = band.name;
			labelMusicName.text = music.title;
		}
	}

	// ƒGƒŠƒAØ‘Ö‚¦ƒ{ƒ^ƒ“‰Ÿ‰º“™
	void OnSelectArea()
	{
		// When no callback was given, the tap does nothing.
		if( onSelectArea != null ){
			onSelectArea( eventAreaInfo );
		}
	}
}
