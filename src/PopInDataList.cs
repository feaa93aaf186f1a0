/*
 * Builds a pop-up list's cells from scratch as child objects, with the title at the top and each
 * row below it spaced rowHeight apart. Each cell is a sized background sprite carrying a main
 * label. An icon sprite with its own label is added only when the cell's arguments ask for one.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A titled list shown inside a pop-up: SetActive makes the title cell and one row per entry, in key
/// order, each cell a label over its background as its PartDetailCellArg says.
/// </summary>
public class PopInDataList : MonoBehaviour
{
	public GameObject objTitleCell;
	public float rowHeight = 60f;

	public void SetActive(PartDetailCellArg in_title, Dictionary<int, PartDetailCellInCellArg> in_list)
	{
		objTitleCell = MakeCell("Title", in_title, Vector3.zero);
		List<int> keys = new List<int>(in_list.Keys);
		// Keys need not be contiguous, and sorting puts them in ascending order. For example, keys
		// 5 and 2 give Row2 at -60 and Row5 at -120 with the default rowHeight.
		keys.Sort();
		float y = -rowHeight;
		foreach (int key in keys)
		{
			MakeCell("Row" + key, in_list[key].topRowCellArg, new Vector3(0f, y, 0f));
			// The under cell shares the row's position, and its text sits lower only through its
			// own posMainText (the template moves it 28 down).
			MakeCell("Row" + key + "Under", in_list[key].underRowCellArg, new Vector3(0f, y, 0f));
			y -= rowHeight;
		}
	}

	GameObject MakeCell(string in_name, PartDetailCellArg in_arg, Vector3 in_pos)
	{
		GameObject cell = new GameObject(in_name);
		cell.transform.parent = transform;
		cell.transform.localPosition = in_pos;
		UISprite bg = cell.AddComponent<UISprite>();
		bg.color = in_arg.colorBgImage;
		// Depths stack over depthBase as background +0, icon +1, main text +2 and icon text +3, so
		// the icon text draws above the main text.
		bg.depth = in_arg.depthBase;
		bg.width = (int)in_arg.scaleBgImage.x;
		bg.height = (int)in_arg.scaleBgImage.y;

		GameObject text = new GameObject("Text");
		text.transform.parent = cell.transform;
		text.transform.localPosition = in_arg.posMainText;
		UILabel label = text.AddComponent<UILabel>();
		label.text = in_arg.textMain;
		label.color = in_arg.colorMainText;
		label.depth = in_arg.depthBase + 2;

		// An icon is made when the cell has an icon sprite or a text to show on it.
		if (in_arg.spriteIconImage != AtlasUtility.NAME_OF_COMMON_ICON_ATLAS_SPRITE.NONE || in_arg.textOnIcon.Length > 0)
		{
			GameObject icon = new GameObject("Icon");
			icon.transform.parent = cell.transform;
			icon.transform.localPosition = in_arg.posIconImage;
			UISprite iconSprite = icon.AddComponent<UISprite>();
			iconSprite.spriteName = in_arg.spriteIconImage.ToString();
			iconSprite.color = in_arg.colorIconImage;
			iconSprite.depth = in_arg.depthBase + 1;
			UILabel iconText = new GameObject("IconText").AddComponent<UILabel>();
			iconText.transform.parent = icon.transform;
			iconText.text = in_arg.textOnIcon;
			iconText.color = in_arg.colorOnIconText;
			iconText.depth = in_arg.depthBase + 3;
		}
		return cell;
	}
}
