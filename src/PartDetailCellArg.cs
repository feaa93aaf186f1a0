using UnityEngine;

/// <summary>
/// How one cell of a detail list looks: a background image, an icon with a text on it, and a main
/// text, each with its position, size and colour. SetTemplateSetting fills a template's defaults,
/// which the caller then changes.
/// </summary>
public class PartDetailCellArg
{
	public enum TEMPLATE_TYPE
	{
		TITLE_TYPE01,
		ROW_TYPE01,
	}

	public string textMain = string.Empty;
	public Color colorMainText = Color.black;
	public Vector3 posMainText = Vector3.zero;

	public Color colorBgImage = Color.white;
	public Vector3 scaleBgImage = Vector3.zero;

	public AtlasUtility.NAME_OF_COMMON_ICON_ATLAS_SPRITE spriteIconImage = AtlasUtility.NAME_OF_COMMON_ICON_ATLAS_SPRITE.NONE;
	public Color colorIconImage = Color.white;
	public Vector3 scaleIconImage = Vector3.zero;
	public Vector3 posIconImage = Vector3.zero;
	public string textOnIcon = string.Empty;
	public Color colorOnIconText = Color.white;

	public int depthBase;

	public void SetTemplateSetting(TEMPLATE_TYPE in_type)
	{
		switch (in_type)
		{
			case TEMPLATE_TYPE.TITLE_TYPE01:
				colorMainText = Color.white;
				scaleBgImage = new Vector3(450f, 32f, 0f);
				break;
			case TEMPLATE_TYPE.ROW_TYPE01:
				colorMainText = Color.black;
				scaleBgImage = new Vector3(450f, 28f, 0f);
				posMainText = new Vector3(-160f, 0f, 0f);
				break;
		}
	}

	public Vector3 scaleMainText = Vector3.one;
	public bool isMainTextMarquee;
	/// <summary>
	/// The size of the area the main text shows in (a longer text scrolls in it with isMainTextMarquee).
	/// </summary>
	public Vector3 dataMainTextViewAreaData = Vector3.zero;
	public AtlasUtility.NAME_OF_FRAME_ATLAS_SPRITE spriteBgImage = AtlasUtility.NAME_OF_FRAME_ATLAS_SPRITE.NONE;
	public Vector3 posBgImage = Vector3.zero;
}
