using UnityEngine;

/// <summary>
/// The attribute tabs of a list: a pushed tab lights up and tells the list it is part of
/// ("onPushTabButton") to show that attribute, 0 for all.
/// </summary>
public class common_Controller_ElementTab : MonoBehaviour
{
	public UISprite[] tabs;

	public void onPushAll() { PushTab(0); }
	public void onPushFire() { PushTab(1); }
	public void onPushWater() { PushTab(2); }
	public void onPushWood() { PushTab(3); }
	public void onPushLight() { PushTab(4); }
	public void onPushDark() { PushTab(5); }

	void PushTab(int in_attr)
	{
		for (int i = 0; i < tabs.Length; i++)
		{
			tabs[i].color = i == in_attr ? Color.white : Color.gray;
		}
		SendMessageUpwards("onPushTabButton", in_attr, SendMessageOptions.DontRequireReceiver);
	}
}
