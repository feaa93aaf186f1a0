/*
 * Gets the master data (master/getEnc) and the system data (master/getSysEnc) and keeps each table
 * group of the answers encrypted in the cache, MAST/<group> and SYS/<group>, where the data packs
 * read them. Tells the caller "setMasterEnd" when both are in.
 */
using System.Collections.Generic;
using System.IO;
using MiniJSON;
using UnityEngine;

public class scene_Controller_MasterDat : common_Controller
{
	public const string MASTER_VERSION_KEY = "MASTER_VERSION";

	GameObject called_obj;
	string version;
	bool isSys;

	void Update()
	{
		tsusinCheck();
	}

	/// <summary>
	/// Gets both data sets; in_version (may be empty) is kept as the local master version once saved.
	/// </summary>
	public void getMasterData(GameObject i_obj, string in_version)
	{
		called_obj = i_obj;
		version = in_version;
		isSys = false;
		ConnectContainer con = new ConnectContainer();
		con.url = serverConfig.home_dir + serverConfig.master_get;
		con.key_value.Add("user_id", UserData.id.ToString());
		getJson(con);
	}

	/// <summary>
	/// True when the cache holds no master data yet.
	/// </summary>
	public static bool IsMasterMissing()
	{
		return !PlayerPrefs.HasKey(MASTER_VERSION_KEY) || !SystemDataPack.instance.IsExistsSysResource();
	}

	public override void setJsonData(object i_json)
	{
		SaveTables(isSys ? "SYS" : "MAST", i_json as Dictionary<string, object>);
		if (!isSys)
		{
			isSys = true;
			ConnectContainer con = new ConnectContainer();
			con.url = serverConfig.home_dir + serverConfig.master_getSys;
			con.key_value.Add("user_id", UserData.id.ToString());
			getJson(con);
			return;
		}
		PlayerPrefs.SetString(MASTER_VERSION_KEY, version ?? string.Empty);
		PlayerPrefs.Save();
		MasterDataPack.Reset();
		SystemDataPack.Reset();
		ResetMasterAnswers();
		Messages.DebugLog("master data saved");
		called_obj.SendMessage("setMasterEnd", SendMessageOptions.DontRequireReceiver);
	}

	static void SaveTables(string in_folder, Dictionary<string, object> in_tables)
	{
		if (in_tables == null) return;
		string dir = Path.Combine(Application.temporaryCachePath, in_folder);
		Directory.CreateDirectory(dir);
		foreach (KeyValuePair<string, object> table in in_tables)
		{
			File.WriteAllText(Path.Combine(dir, table.Key), Utility.textEncryption(Json.Serialize(table.Value)));
		}
	}

	public override void recvNG_RetryCheck()
	{
		resetRetryInfo();
		ReStart();
	}

	/// <summary>
	/// Gets the bands with their members (band/getUserBandList) into BandData and tells in_obj
	/// "setAllCharaList" with every member of every band, by chara id.
	/// </summary>
	public void get_chara_list(GameObject in_obj)
	{
		ConnectContainer con = new ConnectContainer();
		con.url = serverConfig.home_dir + serverConfig.bnd_getBandList;
		con.key_value.Add("user_id", UserData.id.ToString());
		con.SuccessedCallBack = json =>
		{
			BandData.addBandList(json as List<object>);
			List<CharaInfo> charas = new List<CharaInfo>();
			foreach (BandInfo band in BandData.bandList.Values) charas.AddRange(band.charaList.Values);
			charas.Sort((a, b) => a.id.CompareTo(b.id));
			in_obj.SendMessage("setAllCharaList", charas.ToArray());
		};
		getJson(con);
	}

	/// <summary>
	/// Tells in_obj "GetEndPurchaseItemMaster" with the shop's store products by purchase_id: the
	/// m_purchase_item table of the cached master data (group purchaseItem).
	/// </summary>
	public void GetPurchaseItemMaster(GameObject in_obj)
	{
		Dictionary<int, PurchaseItemInfo> items = new Dictionary<int, PurchaseItemInfo>();
		string file = Path.Combine(Application.temporaryCachePath, "MAST", "purchaseItem");
		Dictionary<string, object> tables = File.Exists(file) ? Json.Deserialize(Utility.textDecryption(File.ReadAllText(file))) as Dictionary<string, object> : null;
		List<object> rows;
		if (tables != null && Utility.CheckAndGetListData(tables, "m_purchase_item", out rows))
		{
			foreach (object row in rows)
			{
				PurchaseItemInfo info = new PurchaseItemInfo(row as Dictionary<string, object>);
				items[info.purchase_id] = info;
			}
		}
		in_obj.SendMessage("GetEndPurchaseItemMaster", items);
	}
}
