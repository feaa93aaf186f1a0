/*
 * Shows one band's icon and optional name label, and can report taps back to the caller. SetActive
 * stores the band id and picks the sprite, then SetBandInfo fills the label and, when a callback
 * was given, routes clicks through UIButtonMessage to OnPush, which passes bandId to that
 * callback.
 */
using UnityEngine;
using System;

public class BandIcon : common_Controller {
	
	[System.NonSerialized]
	public int bandId;
	public UISprite spriteBandIcon;
	public UILabel labelBandName;

	private Action<int> callBackOnTap;
	
	/// <summary>
	/// バンドアイコンの表示設定
	/// </summary>
	/// <param name="in_atlas">In_atlas.</param>
	/// <param name="in_bandId">In_band identifier.</param>
	/// <param name="in_callback">In_callback.</param>
	public void SetActive(UIAtlas in_atlas ,int in_bandId, Action<int> in_callback = null){
		bandId = in_bandId;

		spriteBandIcon.atlas = in_atlas;

		// The same Utility.SetGridSortNo result (width argument 4) is appended to the object name
		// and to the "icon" sprite name, so both carry the same suffix for a given band.
		this.gameObject.name = this.gameObject.name + Utility.SetGridSortNo(in_bandId, 4, this.gameObject);

		spriteBandIcon.spriteName = "icon" + Utility.SetGridSortNo(in_bandId, 4, this.gameObject);
		spriteBandIcon.MakePixelPerfect();

		if(in_callback != null)
		{
			callBackOnTap = in_callback;
		}else{
			// With no callback the sprite's collider is turned off, so the icon takes no taps.
			spriteBandIcon.gameObject.GetComponent<BoxCollider>().enabled = false;
		}

		SetBandInfo();

	}
	
	private void SetBandInfo(){
		// bandId must be a valid key for BandData.bandList.
		BandInfo bandInfo = BandData.bandList[bandId];
		
		if(this.labelBandName != null){
			labelBandName.text = bandInfo.name;	
		}

		if(callBackOnTap != null)
		{
			// The UIButtonMessage is added only once; on later calls an existing collider is
			// re-enabled instead, undoing the disable from an earlier call made without a
			// callback.
			if (spriteBandIcon.transform.gameObject.GetComponent<UIButtonMessage>() == null){
							
				UIButtonMessage UIbtnMes = spriteBandIcon.transform.gameObject.AddComponent<UIButtonMessage>();
				UIbtnMes.functionName = "OnPush";
				UIbtnMes.target = this.gameObject;
				UIbtnMes.trigger = UIButtonMessage.Trigger.OnClick;
			}
			else if(spriteBandIcon.transform.gameObject.GetComponent<BoxCollider>() != null){
				spriteBandIcon.transform.gameObject.GetComponent<BoxCollider>().enabled = true;
			}
			
		}
	}

	public void OnPush()
	{
		callBackOnTap(bandId);
	}
}
