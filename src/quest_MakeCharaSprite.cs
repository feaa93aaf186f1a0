using UnityEngine;

/// <summary>
/// A member's picture (Images/Chara/&lt;image&gt;.png) on the t_sprite texture, at a scale.
/// </summary>
public class quest_MakeCharaSprite : common_Controller
{
	public Transform t_sprite;

	public void setActive(int in_num, CharaInfo in_chara, float in_scale)
	{
		t_sprite.localScale = Vector3.one * in_scale;
		getImageData("Images/Chara/", in_chara.getImage_name() + ".png", in_chara.version);
	}

	public override void setImageData(Texture2D img)
	{
		t_sprite.GetComponent<UITexture>().mainTexture = img;
	}
}
