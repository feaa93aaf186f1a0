/*
 * One band entry in the search list. SetActive fills in the logo, attribute icon, name and "new"
 * marker, and remembers a receiver. OnSelectBand then passes the stored band back to that
 * receiver.
 */
using UnityEngine;

public class NewTourSearchBandLogo : common_Controller {

	public const string PREFAB_NAME = "NewTourSearchBandLogo";

	public UISprite spriteBandLogo;			// バンドロゴ.
	public UISprite spriteSoulIcon;			// 属性.
	public GameObject objectNewIcon;		// Newアイコン

	public UILabel labelBandName;			// バンド名.

	private INewTourSearchBandLogo eventReceiver;
	private BandInfo bandInfo;
	/**
	 * アクティブにする.
	 */
	public void SetActive(INewTourSearchBandLogo in_eventReceiver, UIAtlas in_bandLogoAtlas, BandInfo in_bandInfo, bool in_isNewArea){
		this.eventReceiver = in_eventReceiver;
		this.bandInfo = in_bandInfo;

		this.objectNewIcon.SetActive (in_isNewArea);

		string[] zokuseiSpriteNames = { "fire", "water", "wood", "light", "dark" };
		this.labelBandName.text = this.bandInfo.name;
		// zokusei_id is expected to run from 1 to 5 and maps to indexes 0 to 4; for example, 3
		// gives "wood".
		this.spriteSoulIcon.spriteName = zokuseiSpriteNames[this.bandInfo.zokusei_id - 1];
		this.spriteBandLogo.atlas = in_bandLogoAtlas;
		this.spriteBandLogo.spriteName = this.bandInfo.logo_image_name;
	}

	/**
	 * 選択・イベント通知.
	 */
	 void OnSelectBand(){
		// Uses the receiver and band stored by SetActive, so SetActive must run first.
		this.eventReceiver.OnSelectSearchBand (this.bandInfo);
	}
}
