using System;

/// <summary>
/// Tells the server how far the tutorial has come (tutorial/updateStatus), then runs the end action
/// and removes its object.
/// </summary>
public class SendTutorialStatus : common_Controller
{
	Action endAction;

	public void SendStatus(int in_status, Action in_endAction)
	{
		endAction = in_endAction;
		ConnectContainer con = new ConnectContainer();
		con.url = serverConfig.home_dir + "tutorial/updateStatus";
		con.key_value.Add("user_id", UserData.id);
		con.key_value.Add("status", in_status);
		con.ConnectErrorCallBack = checkReTry;
		updData(con);
	}

	public override void successUpdate(object i_json)
	{
		if (endAction != null) endAction();
		Destroy(gameObject);
	}
}
