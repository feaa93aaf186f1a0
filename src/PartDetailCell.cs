using UnityEngine;

/// <summary>
/// One cell of a detail list as a PartDetailCellArg describes it: a background, an icon with a text
/// on it, and the main text.
/// </summary>
public class PartDetailCell : MonoBehaviour
{
	public UISprite spriteBg;
	public UISprite spriteIcon;
	public UILabel labelOnIcon;
	public UILabel labelMain;

	public void SetActive(PartDetailCellArg in_arg)
	{
		spriteBg.spriteName = in_arg.spriteBgImage.ToString();
		spriteBg.color = in_arg.colorBgImage;
		spriteBg.transform.localPosition = in_arg.posBgImage;
		spriteBg.transform.localScale = in_arg.scaleBgImage;

		bool isIcon = in_arg.spriteIconImage != AtlasUtility.NAME_OF_COMMON_ICON_ATLAS_SPRITE.NONE;
		spriteIcon.gameObject.SetActive(isIcon);
		spriteIcon.spriteName = in_arg.spriteIconImage.ToString();
		spriteIcon.color = in_arg.colorIconImage;
		spriteIcon.transform.localPosition = in_arg.posIconImage;
		spriteIcon.transform.localScale = in_arg.scaleIconImage;
		labelOnIcon.text = in_arg.textOnIcon;
		labelOnIcon.color = in_arg.colorOnIconText;

		labelMain.text = in_arg.textMain;
		labelMain.color = in_arg.colorMainText;
		labelMain.transform.localPosition = in_arg.posMainText;
		labelMain.transform.localScale = in_arg.scaleMainText;
		labelMain.lineWidth = (int)in_arg.dataMainTextViewAreaData.x;
	}
}
