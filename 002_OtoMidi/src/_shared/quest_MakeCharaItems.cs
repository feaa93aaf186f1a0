using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The members of a band, one image each (charaTextures in member order).
/// </summary>
public class quest_MakeCharaItems : common_Controller
{
	public UITexture[] charaTextures = new UITexture[0];

	int loadIndex;

	/// <summary>
	/// Shows the members of in_band_id (in_isDisp false hides them).
	/// </summary>
	public void setActive(int in_band_id, bool in_isDisp)
	{
		loadIndex = 0;
		foreach (UITexture texture in charaTextures) texture.gameObject.SetActive(false);
		BandInfo band;
		if (!in_isDisp || !BandData.bandList.TryGetValue(in_band_id, out band)) return;
		foreach (int chara_id in band.charaIdIndex)
		{
			CharaInfo chara = band.charaList[chara_id];
			getImageData("Images/Chara/", chara.getImage_name() + ".png", chara.version);
		}
	}

	public override void setImageData(Texture2D img)
	{
		if (loadIndex >= charaTextures.Length) return;
		charaTextures[loadIndex].mainTexture = img;
		charaTextures[loadIndex].gameObject.SetActive(true);
		loadIndex++;
	}
}
