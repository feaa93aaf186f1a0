using System;
using System.Collections.Generic;

/// <summary>
/// Opens a band for the user (band/checkBandOne) and hands its id on.
/// </summary>
public class quest_EnrollBandInfo : common_Controller
{
	private int band_id;
	private Action<int> endAction;

	public void setActive(int in_band_id, Action<int> in_end)
	{
		band_id = in_band_id;
		endAction = in_end;
		ConnectContainer con = new ConnectContainer();
		con.url = "http://api.example/1/band/checkBandOne";
		con.key_value.Add("user_id", UserData.id.ToString());
		con.key_value.Add("band_id", band_id.ToString());
		updData(con);
	}

	public override void successUpdate(object i_json)
	{
		BandData.addBandList(i_json as Dictionary<string, object>);
		endAction(band_id);
		Destroy(gameObject);
	}
}
