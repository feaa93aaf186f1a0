using UnityEngine;

/// <summary>
/// The chosen member at the top of the power-up and evolution screens: name, level, attribute
/// icon and picture (chara_sprite, whose "tween" child the result scenes move).
/// </summary>
public class band_MakeCharaDetail : MonoBehaviour
{
	public UILabel nameLabel;
	public UILabel levelLabel;
	public UISprite attrIcon;
	public Transform chara_sprite;

	public void setCharaInfo(CharaInfo in_chara)
	{
		nameLabel.text = in_chara.name;
		levelLabel.text = in_chara.level.ToString();
		attrIcon.spriteName = masterInfo.getElement_Image(in_chara.zokusei_id);
		chara_sprite.GetComponent<quest_MakeCharaSprite>().setActive(0, in_chara, 1f);
	}
}
