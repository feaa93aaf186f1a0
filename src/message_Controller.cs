/*
 * The message window (prefab C_CommonItems/C10_Panel_Modal): a title, a message and its buttons by
 * MODAL_TYPE. OK calls the OK action, cancel the NG action; either closes the window.
 */
using System;
using UnityEngine;

public class message_Controller : MonoBehaviour
{
	public enum MODAL_TYPE
	{
		MODAL_OK,
		MODAL_OKCANCEL,
		MODAL_CANCEL,
		MODAL_BIG,
		MODAL_ELSE,
	}

	public UILabel titleLabel;
	public UILabel messageLabel;
	public GameObject okButton;
	public GameObject cancelButton;

	Action okAction;
	Action ngAction;

	public void setActive(MODAL_TYPE in_type, string in_title, string in_subTitle, string in_message, Action in_ok = null, Action in_ng = null, string in_buttonText = "", bool in_isBackKey = false)
	{
		setActive(in_type, in_message, in_ok, in_ng, in_title, in_isBackKey);
	}

	public void setActive(MODAL_TYPE in_type, string in_message, Action in_ok, Action in_ng, string in_title, bool in_isBackKey)
	{
		okAction = in_ok;
		ngAction = in_ng;
		if (titleLabel != null) titleLabel.text = in_title;
		if (messageLabel != null) messageLabel.text = in_message;
		if (okButton != null) okButton.SetActive(in_type == MODAL_TYPE.MODAL_OK || in_type == MODAL_TYPE.MODAL_OKCANCEL || in_type == MODAL_TYPE.MODAL_BIG);
		if (cancelButton != null) cancelButton.SetActive(in_type == MODAL_TYPE.MODAL_OKCANCEL || in_type == MODAL_TYPE.MODAL_CANCEL);
		Debug.Log("message: " + in_title + " " + in_message);
	}

	public void onPushOK()
	{
		Destroy(gameObject);
		if (okAction != null) okAction();
	}

	public void onPushCancel()
	{
		Destroy(gameObject);
		if (ngAction != null) ngAction();
	}

	/// <summary>
	/// Names the OK and cancel buttons.
	/// </summary>
	public void setButtonText(string in_ok, string in_cancel)
	{
		okButton.GetComponentInChildren<UILabel>().text = in_ok;
		cancelButton.GetComponentInChildren<UILabel>().text = in_cancel;
	}
}
