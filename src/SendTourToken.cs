using System;

/// <summary>
/// Asks the server for a play token (cache/set...Token) before a stage is played, then goes on.
/// </summary>
public class SendTourToken : common_Controller
{
	private Action callbackGetToken;

	public void GetToken(string url, Action callback)
	{
		callbackGetToken = callback;
		ConnectContainer con = new ConnectContainer();
		con.url = url;
		con.key_value.Add("user_id", UserData.id.ToString());
		getJson(con);
	}

	public override void setJsonData(object i_json)
	{
		Messages.DebugLog("=========GET_TOKEN=======");
		callbackGetToken();
		// Only this component goes: it sits on the object of the screen that asked.
		Destroy(this);
	}
}
