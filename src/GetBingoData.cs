using System;
using System.Collections.Generic;

/// <summary>
/// Reads the user's mission bingo sheet (bingo/getUserBingoDataOne): null once every sheet is
/// complete (no "sheet").
/// </summary>
public class GetBingoData : common_Controller
{
	Action<BingoSheetInfo> onGetEnd;

	public void SetActive(Action<BingoSheetInfo> in_end)
	{
		onGetEnd = in_end;
		ConnectContainer con = new ConnectContainer();
		con.url = serverConfig.home_dir + serverConfig.bng_getUserBingoDataOne;
		con.key_value.Add("user_id", UserData.id.ToString());
		con.SuccessedCallBack = SetBingoData;
		getJson(con);
	}

	void SetBingoData(object i_json)
	{
		Dictionary<string, object> sheet;
		bool isSheet = Utility.CheckAndGetDictinaryData(i_json as Dictionary<string, object>, "sheet", out sheet);
		onGetEnd(isSheet ? new BingoSheetInfo(sheet) : null);
	}
}
