using System;
using System.Collections.Generic;

/// <summary>
/// Opens a band to the user on the server (band/checkBandOne) before its first play, keeps the band
/// it sends back, and calls the given action with the band id.
/// </summary>
public class quest_EnrollBandInfo : common_Controller
{
	int band_id;
	Action<int> endAction;

	public void setActive(int in_band_id, Action<int> in_end)
	{
		band_id = in_band_id;
		endAction = in_end;
		ConnectContainer con = new ConnectContainer();
		con.url = serverConfig.home_dir + serverConfig.bnd_creBandOne;
		con.key_value.Add("user_id", UserData.id.ToString());
		con.key_value.Add("band_id", in_band_id.ToString());
		updData(con);
	}

	public override void successUpdate(object i_json)
	{
		BandData.addBandList(i_json as Dictionary<string, object>);
		endAction(band_id);
		Destroy(gameObject);
	}
}
