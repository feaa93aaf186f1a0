/*
 * One request to the game server: the URL, the form fields to post (each value sent as its text), and optional callbacks that
 * take the place of the controller's own answer handlers.
 */
using System;
using System.Collections.Generic;

public class ConnectContainer
{
	public string url;
	public Dictionary<string, object> key_value = new Dictionary<string, object>();

	/// <summary>
	/// Shows the connecting window while the request runs.
	/// </summary>
	public bool disp_flg = true;

	/// <summary>
	/// Set by calls whose answer must not trigger a master data re-get. No answer triggers one
	/// here (only the version check does, through CommonReGetMaster), so nothing reads it.
	/// </summary>
	public bool isIgnoreRegetMaster;

	/// <summary>
	/// Takes the answer's data instead of setJsonData / successUpdate.
	/// </summary>
	public Action<object> SuccessedCallBack;

	/// <summary>
	/// Takes an error answer's data instead of missedGetJson / missedUpdate.
	/// </summary>
	public Action<object> MissedCallBack;

	/// <summary>
	/// Called with (retry kind, wait seconds) = (0, 0) when no answer came, instead of
	/// recvConnectError / recvConnectUpdateError.
	/// </summary>
	public Action<int, float> ConnectErrorCallBack;
}
