using System;
using System.Collections.Generic;

/// <summary>
/// Sends a band's evolution (band/evolutionBand): the answer's "band" (its next step, level 1) is
/// kept in BandData and the success action runs; a refusal runs the failure action.
/// </summary>
public class BandEvolvSendServer : common_Controller
{
	public void EvolutionBand(BandInfo in_band, Action in_succeeded, Action in_failed)
	{
		ConnectContainer con = new ConnectContainer();
		con.url = serverConfig.home_dir + serverConfig.bnd_evolvBand;
		con.key_value.Add("user_id", UserData.id.ToString());
		con.key_value.Add("band_id", in_band.id);
		con.SuccessedCallBack = json =>
		{
			BandData.addBandList((json as Dictionary<string, object>)["band"] as Dictionary<string, object>);
			in_succeeded();
		};
		con.MissedCallBack = json => in_failed();
		updData(con);
	}
}
