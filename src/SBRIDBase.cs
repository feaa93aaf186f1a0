using System.Collections.Generic;

/// <summary>
/// The base of the game account screens: their sbrPortal/ requests name the user, and a
/// refused request shows the server's message.
/// </summary>
public class SBRIDBase : common_Controller
{
	/// <summary>
	/// Names this device's user in a sbrPortal/ request.
	/// </summary>
	protected void SBRIDHeaderSetting(ConnectContainer in_con)
	{
		in_con.key_value["user_id"] = UserData.id.ToString();
	}

	protected virtual void SBRIDProcSuccess(object in_json)
	{
	}

	/// <summary>
	/// The request was refused ({"result":…, "message":…}): the message in an error window.
	/// </summary>
	protected virtual void SBRIDProcFailed(object in_json)
	{
		popErrorWindow(Utility.changeStringItem(in_json as Dictionary<string, object>, "message", "通信に失敗しました。"));
	}
}
