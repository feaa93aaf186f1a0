/*
 * Asks the server for the banner list with the user's id, puts the reply into SceneBannerData,
 * then runs the caller's end action; Update calls tsusinCheck every frame.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Gets the screens' banners (Index/getVariousImageAll) into SceneBannerData.
/// </summary>
public class SceneControllerGetSceneBanner : common_Controller
{
	private Action callbackEnd;

	void Update()
	{
		tsusinCheck();
	}

	public void GetSceneBannerData(Action in_callbackEnd)
	{
		callbackEnd = in_callbackEnd;
		ConnectContainer con = new ConnectContainer();
		con.url = serverConfig.home_dir + serverConfig.index_getVariousImageAll;
		con.key_value.Add("user_id", UserData.id.ToString());
		getJson(con);
	}

	public override void setJsonData(object i_json)
	{
		// A reply that is not a list arrives as null, and the stored banners are only cleared.
		SceneBannerData.SetSceneBanner(i_json as List<object>);
		if (callbackEnd != null) callbackEnd();
	}
}
