using System;
using UnityEngine;

/// <summary>
/// The window that shows a player as a support: the name, the soul of the leader card and the
/// friend or guest marks (SetActiveObject, by window).
/// </summary>
public abstract class SupportChkModalBase : common_Controller
{
	public UILabel nameLabel;
	public UISprite soulIcon;
	public GameObject friendIcon;
	public GameObject guestIcon;
	public GameObject guestTextLabel;
	public UILabel skillTextLabel;

	protected SupportInfo mySupport;

	/// <summary>
	/// in_attributeId is the leader card's attribute; in_decide, in_cancel and in_appear are for a
	/// window that chooses a support (none here): the window that shows it appears by itself.
	/// </summary>
	public void SetActive(int in_attributeId, SupportInfo in_support, Action in_decide, Action in_cancel, bool in_appear)
	{
		mySupport = in_support;
		nameLabel.text = in_support.friend_name;
		soulIcon.spriteName = AtlasUtility.GetSoulIconSprite(in_attributeId);
		SetActiveObject();
	}

	protected abstract void SetActiveObject();
}
