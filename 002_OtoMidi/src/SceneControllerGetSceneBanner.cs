using System;
using System.Collections.Generic;

/// <summary>
/// Gets the scene banners (Index/getVariousImageAll) into SceneBannerData, then runs the end action.
/// </summary>
public class SceneControllerGetSceneBanner : common_Controller
{
	Action endAction;

	public void GetSceneBannerData(Action in_endAction)
	{
		endAction = in_endAction;
		ConnectContainer con = new ConnectContainer();
		con.url = serverConfig.home_dir + serverConfig.index_getVariousImageAll;
		con.key_value.Add("user_id", UserData.id.ToString());
		getJson(con);
	}

	public override void setJsonData(object i_json)
	{
		SceneBannerData.SetSceneBanner(i_json as List<object>);
		if (endAction != null) endAction();
		Destroy(gameObject);
	}
}
