using UnityEngine;

/// <summary>
/// A chara button of the chara lists: shows the member's icon from the chara atlas ("???" and dark
/// while locked); a long press shows the chara's detail window.
/// </summary>
public class common_MakeCharaIcon : common_MakeIconBase
{
	public UISprite charaSprite;
	public UILabel nameLabel;

	public CharaInfo mychara = new CharaInfo();

	/// <summary>
	/// The list that made the icon; it is told of taps.
	/// </summary>
	public GameObject called_obj;

	public void setActive(int in_num, CharaInfo in_chara, UIAtlas in_atlas, GameObject in_called)
	{
		setActive(in_num, in_chara, false, in_atlas, in_called);
	}

	/// <summary>
	/// in_lockFlg: a chara the user has not got shows locked.
	/// </summary>
	public void setActive(int in_num, CharaInfo in_chara, bool in_lockFlg, UIAtlas in_atlas, GameObject in_called)
	{
		mychara = in_chara;
		called_obj = in_called;
		det_flg = false;
		name = name + in_num.ToString().PadLeft(4, '0');
		bool locked = in_lockFlg && !in_chara.open_flg;
		if (charaSprite != null)
		{
			charaSprite.atlas = in_atlas;
			charaSprite.spriteName = "icon_" + in_chara.id.ToString().PadLeft(4, '0');
			charaSprite.color = locked ? Color.black : Color.white;
		}
		if (nameLabel != null) nameLabel.text = locked ? "???" : in_chara.name;
	}

	public override void callDetail()
	{
		GameObject detail = InstantiateObjects("Prefabs/C_CommonItems/", "C3_CharctorDetail", ObjectManager.Instance.MainAnchor);
		detail.GetComponent<chara_Controller>().setActive((int)chara_Controller.ITEM_TYPE_SYURUI.NONE, mychara, gameObject);
	}
}
