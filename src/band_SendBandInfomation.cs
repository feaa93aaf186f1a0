using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sends a band member's power-up (chara/composeCharaBulk: the chara and the material items) or
/// evolution (chara/evolvChara) from the band screens (00_SendBandInfo). The answer's "chara" goes
/// to the screen named in the call ("enchant_Sucsseced" then "setEnchantEnd", or "EvolvSuccessed"
/// then "SetEvolvEnd"), and the used materials leave the user's items; a refused power-up tells
/// the screen "send_Failed".
/// </summary>
public class band_SendBandInfomation : common_Controller
{
	string callerName;
	string itemIds;

	public void sendCharactorEnchant(int in_charaId, string in_itemIds, string in_callerName)
	{
		callerName = in_callerName;
		itemIds = in_itemIds;
		ConnectContainer con = NewContainer(serverConfig.chr_powChara, in_charaId);
		con.key_value.Add("item_ids", in_itemIds);
		con.SuccessedCallBack = SetEnchant;
		con.MissedCallBack = json => Caller().SendMessage("send_Failed", SendMessageOptions.DontRequireReceiver);
		updData(con);
	}

	public void sendCharaEvolv(int in_charaId, string in_callerName)
	{
		callerName = in_callerName;
		ConnectContainer con = NewContainer(serverConfig.chr_evolvChara, in_charaId);
		con.SuccessedCallBack = SetEvolv;
		updData(con);
	}

	ConnectContainer NewContainer(string in_path, int in_charaId)
	{
		ConnectContainer con = new ConnectContainer();
		con.url = serverConfig.home_dir + in_path;
		con.key_value.Add("user_id", UserData.id.ToString());
		con.key_value.Add("chara_id", in_charaId);
		return con;
	}

	void SetEnchant(object i_json)
	{
		foreach (string id in itemIds.Split(','))
		{
			foreach (ItemInfo item in UserData.itemList)
			{
				if (item.id.ToString() == id && item.item_cnt > 0)
				{
					item.item_cnt--;
					break;
				}
			}
		}
		Caller().SendMessage("enchant_Sucsseced", ReadChara(i_json));
		Caller().SendMessage("setEnchantEnd");
	}

	void SetEvolv(object i_json)
	{
		Caller().SendMessage("EvolvSuccessed", ReadChara(i_json));
		Caller().SendMessage("SetEvolvEnd");
	}

	static CharaInfo ReadChara(object i_json)
	{
		CharaInfo chara = new CharaInfo();
		chara.setCharaOne((i_json as Dictionary<string, object>)["chara"] as Dictionary<string, object>);
		return chara;
	}

	GameObject Caller()
	{
		return GameObject.Find(callerName);
	}
}
