/*
 * Shows a band's name, hp and soul values, its element icons and its member icons. SetActive fills
 * the labels, showing "???" instead in roulette stage modes. It then builds one character icon per
 * band member, loading the character atlas bundle first when none is cached, and invokes the
 * callback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TourBandController : common_Controller_charaSelect
{
	private BandInfo myBand;

	public GameObject bandParent;
	public UILabel bandNameLabel;
	public UILabel bandTensionLabel;
	public UILabel bandSoulLabel;
	public UISprite[] bandElement;
	Action callback;

	void Update()
	{
		checkEnd();
	}

	public void SetActive(BandInfo myBand, Action callback)
	{
		this.callback = callback;
		this.myBand = myBand;

		bandNameLabel.text = this.myBand.name;
		bandTensionLabel.text = this.myBand.hp.ToString();
		bandSoulLabel.text = this.myBand.soul.ToString();
		if(SelectStageData.stage_mode.Contains("roulette")) {
			bandNameLabel.text = "???";
			bandTensionLabel.text = "???";
			bandSoulLabel.text = "???";
		}
		if(bandElement != null) {
			foreach(UISprite bE in bandElement) {
				bE.spriteName = masterInfo.getElement_Image(this.myBand.zokusei_id);

			}
		}
		if (bandParent != null)
		{
			GetBandMember();
		}
		else
		{
			// Without a member parent no icons are built and the callback runs at once.
			callback();
		}
	}
	
	void GetBandMember()
	{
		if(charaAtlas == null){
			getAssetsData(myBand.getAssetName(), myBand.version);
		} else {
			CreateBandCharaObject();
		}
		// The callback is invoked here whichever branch ran; setAssetsData does not call it again.
		callback();
	}
	public override void setAssetsData(AssetBundle i_asset) {
		base.setAssetsData(i_asset);
		CreateBandCharaObject();
	}
	void CreateBandCharaObject() {
		int iconIndex = 0;
		foreach (KeyValuePair<int, CharaInfo> kvp_chara in myBand.charaList)
		{
			CreateCharaIcon(iconIndex, kvp_chara.Value);
			iconIndex++;
		}
		StartCoroutine(wait_reposition(bandParent));
	}
	
	/// <summary>
	/// キャラアイコンのパスを通して表示
	/// </summary>
	void CreateCharaIcon(int index, CharaInfo chara)
	{
		GameObject charaIcon = InstantiateObjects("Prefabs/2_BandItems/", "Button_CharaIIcon_BandSel", bandParent);
		common_MakeCharaIcon createCharaIcon = charaIcon.GetComponent<common_MakeCharaIcon>();
		createCharaIcon.setActive(index, chara, charaAtlas, this.gameObject);
	}

	/// <summary>
	/// Icon pushes are ignored on this screen.
	/// </summary>
	public override void onPushCharaIcon (CharaInfo i_chara)
	{
	}
}
