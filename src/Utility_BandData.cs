/*
 * Keeps a shared, static registry of BandInfo objects keyed by band id, plus a list of ids in the
 * order they were first added. Server JSON comes in through the addBandList overloads and is
 * turned into BandInfo objects. The spot and best-condition setters then change those same objects
 * in place, and getBandDataBySpot and checkUserBand read them. The single-band addBandList writes
 * to the backing fields directly, so it relies on the list overload, CreateBandList or a property
 * read having created them first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Band data.
/// </summary>
public static class BandData
{
	/// <summary>
	/// The band list.
	/// </summary>
	private static Dictionary<int, BandInfo> _bandList = null;
	/// <summary>
	/// Created on first read, so code that goes through this property never sees null.
	/// </summary>
	public static Dictionary<int, BandInfo> bandList
	{
		get 
		{
			if(_bandList == null) _bandList = new Dictionary<int, BandInfo>();
			return _bandList;
		}
	}

	/// <summary>
	/// The band I ds.
	/// </summary>
	private static List<int> _bandIDs = null;
	public static List<int> bandIDs
	{
		get 
		{
			if(_bandIDs == null) _bandIDs = new List<int>();
			return _bandIDs;
		}
	}

	/// <summary>
	/// Band atlas file
	/// </summary>
	public const string LogoAtlasFile = "bandlogoatlas.unity3d";

	/// <summary>
	/// Band atlas name
	/// </summary>
	public const string LogoAtlasName = "Icons_BandLogoAtlas";

	public const string JacketAtlasFile = "jacketatlas.unity3d";

	public const string JacketAtlasName = "icons_Jacket";

	public const string IconsAtlasFile = "bandiconatlas.unity3d";

	public const string IconsAtlasName = "Icons_BandAtlas";
	/// <summary>
	/// The live tour boss.
	/// </summary>
	private static LiveTourBoss _liveTourBoss;
	/// <summary>
	/// Setting null is allowed, and the next read then creates a fresh LiveTourBoss.
	/// </summary>
	public static LiveTourBoss liveTourBoss
	{ 
		get
		{
			if(_liveTourBoss == null) _liveTourBoss = new LiveTourBoss();
			return _liveTourBoss;
		}
		set
		{
			_liveTourBoss = value;
		}
	}

	public static void CreateBandList()
	{
		if(_bandList == null) _bandList = new Dictionary<int, BandInfo>();
		// Clears the existing instances instead of replacing them, so any reference held elsewhere
		// also ends up empty.
		bandList.Clear();

		if(_bandIDs == null) _bandIDs = new List<int>();
		bandIDs.Clear();
	}

	/// <summary>
	/// 設定ベストコンディションデータの設定
	/// </summary>
	/// <param name="in_data"></param>
	public static void SetBestConditionData(Dictionary<string, object> in_data)
	{
		Dictionary<string, object> dicBestCondition = new Dictionary<string, object>();

		// If there is no "band_bonus_time" entry, the current isBestCondition flags are left as
		// they are.
		if (Utility.CheckAndGetDictinaryData(in_data, "band_bonus_time", out dicBestCondition, false))
		{
			string tempTimeBestConditionLimit = Utility.changeStringItem(dicBestCondition, "time_limit", string.Empty);
			// The attribute id is stored even when time_limit is empty, although the bands are
			// then all cleared.
			BandData.bestConditionAttributeId = Utility.changeIntItem(dicBestCondition, "attr_id", 0);
			if(tempTimeBestConditionLimit != string.Empty && bestConditionAttributeId != 0)
			{
				timeBestConditionLimit = Utility.changeDateTime(tempTimeBestConditionLimit);
				TimeSpan span = Utility.GetTimeLimit(timeBestConditionLimit);

				// For example, with attr_id 3 and a limit still in the future, a band with
				// zokusei_id 3 becomes true and one with 5 becomes false. An attr_id of 10 sets
				// every band true, and an expired limit sets every band false.
				foreach(BandInfo info in BandData.bandList.Values)
				{
					if(span.TotalSeconds <= 0) info.isBestCondition = false;
					else if (BandData.bestConditionAttributeId == info.zokusei_id || BandData.bestConditionAttributeId == 10)
						info.isBestCondition = true;
					else
						info.isBestCondition = false;
				}
			}
			else
			{
				foreach(BandInfo info in BandData.bandList.Values)
					info.isBestCondition = false;
			}
		}
	}



	/// ベストコンディション有効解除時間
	public static DateTime timeBestConditionLimit = DateTime.MinValue;
	public static int bestConditionAttributeId = 0;


	/// <summary>
	/// Sets the band info; initialize.
	/// </summary>
	public static void set_BandInfo(List<object> i_json_b)
	{
		addBandList(i_json_b);
	}



	public static void set_BandSpotListInfo(Dictionary<string, object> i_json_b)
	{
		Dictionary<string, object> dic_band_list = new Dictionary<string, object> ();
		if (Utility.CheckAndGetDictinaryData (i_json_b, "band_list", out dic_band_list, false)) {
			Dictionary<string, object> dic_band = new Dictionary<string, object> ();
			foreach (object key in dic_band_list.Keys) {
				// int.Parse throws if a key is not numeric, which stops the whole update.
				int iKey = int.Parse (key.ToString ());
				Dictionary<string, object> band_data = dic_band_list [key.ToString ()] as Dictionary<string, object>;
				SetBandSpot (band_data);
			}
		}
	}

	/// <param name="i_json_b"></param>
	public static void set_BandBestCondition(Dictionary<string, object> i_json_b)
	{
		Dictionary<string, object> dic_band_list = new Dictionary<string, object> ();
		if (Utility.CheckAndGetDictinaryData (i_json_b, "band_list", out dic_band_list, false)) {
			Dictionary<string, object> dic_band = new Dictionary<string, object> ();
			// Does the same as set_BandSpotListInfo: each entry under "band_list" goes to
			// SetBandSpot.
			foreach (object key in dic_band_list.Keys) {
				int iKey = int.Parse (key.ToString ());
				Dictionary<string, object> band_data = dic_band_list [key.ToString ()] as Dictionary<string, object>;
				SetBandSpot (band_data);
			}
		}
	}

	public static Dictionary<int, BandInfo> getBandDataBySpot(int in_spotId)
	{
		// Builds a new dictionary, but its values are the same BandInfo instances, so changes to
		// them show up in bandList.
		Dictionary<int, BandInfo> ret = new Dictionary<int, BandInfo> ();
		foreach (int key in bandList.Keys) {
			if(bandList[key].nowHereSpotId == in_spotId)
			{
				ret.Add(key,bandList[key]);
			}
		}
		return ret;
	}

	public static void SetBandSpot(Dictionary<string, object> in_dicSetData)
	{
		int bandId = Utility.changeIntItem(in_dicSetData, "band_id", 0);
		int tourid = Utility.changeIntItem(in_dicSetData, "tour_spot_id", 0);

		//この中のBandInfoへも反映する必要がある。
		foreach (int key in bandList.Keys) {
			// Matches on the info's id field rather than on the dictionary key, so every entry is
			// scanned.
			if(bandList[key].id == bandId)
			{
				bandList[key].nowHereSpotId = tourid;
			}
		}
	}
	
	/// <summary>
	/// Adds the band list.
	/// </summary>
	/// <param name="i_json_b">I json b.</param>
	public static void addBandList(List<object> i_json_b)
	{
		if (_bandIDs == null || _bandList == null)
		{
			_bandIDs = new List<int>();
			_bandList = new Dictionary<int, BandInfo>();
		}
		
		// Each element is cast to a dictionary, so an element of any other type throws. Elements
		// without "band_id" are skipped, and bands whose parsed id is 0 are dropped.
		foreach (Dictionary<string, object> json_band in i_json_b) {
			if( json_band.ContainsKey("band_id") ) {
				BandInfo b = new BandInfo();
				b.setBandOne(json_band);
				if(b.id != 0)
					addBandList(b);
			}
		}
	}
	
	public static void addBandList(Dictionary<string, object> json_band) {
		// Unlike the list overload, no "band_id" or zero-id check is made here.
		BandInfo b = new BandInfo();
		b.setBandOne(json_band);
		addBandList(b);
	}
	
	public enum RELEASE_TYPE
	{
		UNUSED = 0,
		UNRELEASED,
		RELEASED,
		SPECIAL
	}
	
	public static void addBandList(BandInfo i_band)
	{
		// Entries with disp_flg false are ignored completely.
		if (i_band.disp_flg == true)
		{
			// 上書き
			if(_bandList.ContainsKey(i_band.id))
			{
				// A known id is replaced only when the new data has open_flg set; otherwise the
				// stored entry stays. _bandIDs is left unchanged, so it never holds duplicates.
				if(i_band.open_flg == true)
				{
					// キャラデータが設定されていなければ、すでに登録されているキャラクターリストを引き継ぐ
					if(_bandList[i_band.id].charaList.Count != 0 && i_band.charaList.Count == 0)
					{
						// The incoming band takes over the stored character list when it brings
						// none of its own.
						i_band.charaList = _bandList[i_band.id].charaList;
					}
					
					// サーバーから解放済みのデータが送られてきた場合、上書きする
					_bandList[i_band.id] = i_band;
				}
			}
			else
			{
				// 追加登録
				_bandList.Add(i_band.id,i_band);

				if(_bandIDs == null) _bandIDs = new List<int>();

				_bandIDs.Add(i_band.id);
			}
		}
	}
	
	public static void dispBandList() {
	}
	
	
	public static bool checkUserBand(int i_band_id)
	{		
		if (bandList.ContainsKey(i_band_id))
		{
			// Once gameConfig.endTutorialMode is set, every registered band counts, whether it is
			// open or not.
			if (bandList[i_band_id].open_flg || gameConfig.endTutorialMode) return true;
			else return false;
		}
		else
		{
			return false;
		}
		
	}
	
	public static string getCharaIconAtlas()
	{
		return "Icons_CharAtlas";
	}
	public static string getCharaIconAsset()
	{
		return "Icon_CharaAtlas.unity3d";
	}
	
}

/// <summary>
/// Band skill master data.
/// </summary>
public static class BandSkillMstData
{
    /// <summary>
    /// BandSkillMasterDataStore.
    /// </summary>
    public static Dictionary<int, BandSkill> dicBandSkill
    {
        // Reads Cache.mst.bandSkill on each access, so replacing the master cache changes what
        // this returns.
        get { return Cache.mst.bandSkill; }
    }
}
