// Stand-in for NGUI's texture and filled-sprite widgets: they keep the texture, its uv rectangle
// and the fill amount set.
using UnityEngine;

public class UITexture : UIWidget
{
	public Texture mainTexture;
	public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
}

public class UIFilledSprite : UISprite
{
	public void MarkAsChangedLite() { }
}
