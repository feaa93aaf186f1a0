/*
 * The avatar editing part of the tutorial: buttons it does not allow take no touches, and the
 * first category chosen tells about dressing the avatar.
 */
using UnityEngine;

public class AvatarEditTutorial : common_Controller
{
	private bool isToldDressing;

	public void DisableButton(GameObject[] objs)
	{
		if (!UserData.isTutorial) return;
		foreach (GameObject obj in objs)
		{
			if (obj != null) obj.AddComponent<TutorialDisableButton>().Disable();
		}
	}

	public void OnSelectShopTag(AvatarItemCategoryTab tab, int selectIndex)
	{
		// 0 is the tab chosen when the list opens
		if (!UserData.isTutorial || selectIndex == 0 || isToldDressing) return;
		isToldDressing = true;
		popOKWindow(AvatarEditDefine.TUTORIAL_AVATAR_EDIT_AVATAR);
	}
}
