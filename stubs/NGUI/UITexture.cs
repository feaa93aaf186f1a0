// Stand-in for NGUI's texture and filled-sprite widgets: they keep the texture and fill amount set.
using UnityEngine;

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIFilledSprite : UISprite
{
	public float fillAmount = 1f;
	public void MarkAsChangedLite() { }
}
