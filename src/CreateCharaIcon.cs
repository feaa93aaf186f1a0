using System;
using UnityEngine;

/// <summary>
/// A member of a band picture (chara_sprite): the member's sprite of the band's atlas at a scale;
/// a tap calls back with the member.
/// </summary>
public class CreateCharaIcon : common_Controller
{
	public UISprite charaSprite;

	int myIndex;
	CharaInfo myChara;
	Action<CharaInfo> callBackOnPush;

	public void SetActive(UIAtlas in_atlas, int in_index, CharaInfo in_chara, float in_scale, Action<CharaInfo> in_callback = null)
	{
		myIndex = in_index;
		myChara = in_chara;
		callBackOnPush = in_callback;
		charaSprite.atlas = in_atlas;
		charaSprite.spriteName = "chara" + in_chara.id.ToString().PadLeft(4, '0');
		charaSprite.MakePixelPerfect();
		transform.localScale = Vector3.one * in_scale;
	}

	public void SetSpriteDepth(int in_depth)
	{
		charaSprite.depth = in_depth;
	}

	public int GetMyIndex()
	{
		return myIndex;
	}

	void OnPushChara()
	{
		if (callBackOnPush != null) callBackOnPush(myChara);
	}
}
