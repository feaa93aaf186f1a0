using System;
using System.Collections.Generic;

/// <summary>
/// Asks the server to evolve a band (band/evolutionBand) and keeps the evolved band.
/// </summary>
public class BandEvolvSendServer : common_Controller
{
	private Action successAction;
	private Action failedAction;

	public void EvolutionBand(BandInfo in_band, Action in_success, Action in_failed)
	{
		successAction = in_success;
		failedAction = in_failed;
		ConnectContainer con = new ConnectContainer();
		con.url = "http://api.example/1/band/evolutionBand";
		con.key_value.Add("user_id", UserData.id.ToString());
		con.key_value.Add("band_id", in_band.id.ToString());
		updData(con);
	}

	public override void successUpdate(object i_json)
	{
		BandData.addBandList(i_json as Dictionary<string, object>);
		successAction();
	}

	public override void missedUpdate(object i_json)
	{
		failedAction();
	}
}
