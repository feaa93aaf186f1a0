using System;
using System.Collections.Generic;

/// <summary>
/// Makes a released band the user's (band/checkBandOne, 00_EnrollBand): the answer's "band" is
/// kept in BandData, then the callback gets the band id.
/// </summary>
public class quest_EnrollBandInfo : common_Controller
{
	public void setActive(int in_bandId, Action<int> in_callback)
	{
		ConnectContainer con = new ConnectContainer();
		con.url = serverConfig.home_dir + serverConfig.bnd_creBandOne;
		con.key_value.Add("user_id", UserData.id.ToString());
		con.key_value.Add("band_id", in_bandId);
		con.SuccessedCallBack = json =>
		{
			BandData.addBandList((json as Dictionary<string, object>)["band"] as Dictionary<string, object>);
			in_callback(in_bandId);
			Destroy(gameObject);
		};
		updData(con);
	}
}
