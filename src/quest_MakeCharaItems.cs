using UnityEngine;

/// <summary>
/// A band's members standing together: each member sprite of the band's atlas in the look of an
/// evolution step (sprite "chara&lt;id&gt;_&lt;step&gt;"); spare sprites hide.
/// </summary>
public class quest_MakeCharaItems : common_Controller
{
	public UISprite[] charaSprites;

	BandInfo myBand;
	int myStyle;
	bool playAnime;

	/// <summary>
	/// The band in the look it plays in now (its play style).
	/// </summary>
	public void setActive(int in_bandId, bool in_anime)
	{
		setActive(in_bandId, BandData.bandList[in_bandId].playStyle, in_anime);
	}

	/// <summary>
	/// in_anime: the members' idle animation plays.
	/// </summary>
	public void setActive(int in_bandId, int in_style, bool in_anime)
	{
		myBand = BandData.bandList[in_bandId];
		myStyle = in_style;
		playAnime = in_anime;
		getAssetsData(myBand.getAssetName(), myBand.version);
	}

	public override void setAssetsData(AssetBundle i_asset)
	{
		UIAtlas atlas = ((GameObject)i_asset.Load(myBand.getAtlasName())).GetComponent<UIAtlas>();
		int i = 0;
		foreach (CharaInfo chara in myBand.charaList.Values)
		{
			if (i >= charaSprites.Length) break;
			charaSprites[i].atlas = atlas;
			charaSprites[i].spriteName = "chara" + chara.id.ToString().PadLeft(4, '0') + "_" + myStyle;
			charaSprites[i].gameObject.SetActive(true);
			i++;
		}
		for (; i < charaSprites.Length; i++) charaSprites[i].gameObject.SetActive(false);
		Animation anime = GetComponent<Animation>();
		if (playAnime && anime != null) anime.Play();
	}
}
