/*
 * Holds three lazily created singletons built on DataPack. MasterDataPack exposes reference tables
 * through properties whose getters first call an Init method; that method loads the named local
 * tables with GetLocalFileMiniJson only while its cache is null, then turns the rows into
 * dictionaries or lists keyed by an id column. A null load leaves the cache null, so the next
 * access tries again. SystemDataPack caches a map from file names to checksums taken from the
 * sys_resource table, loaded through ThreadMonoManager, and UserDataPack passes the deck list
 * through from DeckData. Each Reset drops its singleton, so the next instance read starts with
 * empty caches.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;


//
// マスターデータ
//
public class MasterDataPack : DataPack
{
	/// <summary>
	/// Created on the first read of instance and kept until Reset sets it back to null.
	/// </summary>
	private static MasterDataPack _instance;
	public static MasterDataPack instance {
		get {
			if (_instance != null) {
				return _instance;
			}
			_instance = new MasterDataPack();
			return _instance;
		}
	}

	/// <summary>
	/// Drops the singleton, so the next instance read builds a new pack and every table is loaded
	/// again on its first access.
	/// </summary>
	public static void Reset()
	{
		_instance = null;
	}

	// ---------------------------------------------------------------
	private MasterDataPack(){}
	// ---------------------------------------------------------------



	// ---------------------------------------------------------------
	// 基本パラメータ
	// ---------------------------------------------------------------
	private ElementInfo[] _attr;

	/// <summary>
	/// User level mapped to the user_exp value of that level's row.
	/// </summary>
	private Dictionary<int, int> _userExpLevel;
	/// <summary>
	/// User level mapped to stamina_max, or to 0 for rows without that column.
	/// </summary>
	private Dictionary<int, int> _userMaxStaminaLevel;
	/// <summary>
	/// Highest user_level seen while parsing; stays 0 until the user experience table has been
	/// read.
	/// </summary>
	private int _userLevelMax;

	/// <summary>
	/// Band level mapped to the band_exp value of that row.
	/// </summary>
	private Dictionary<int, int> _bandExpLevel;
	private int _bandLevelMax;

	/// <summary>
	/// Outer key is card_growth_type, inner key is card_level, and the value is card_exp, so a
	/// lookup needs both the growth type and the level.
	/// </summary>
	private Dictionary<int, Dictionary<int, int>> _cardExp;

	private void InitBase()
	{
		// Returns early only when all five caches are filled; if any list is absent from the load,
		// every access through a base property loads and parses all four tables again.
		if (_attr != null && _userExpLevel != null && _userMaxStaminaLevel != null && _bandExpLevel != null && _cardExp != null) {
			return;
		}
		AppDebug.Log("InitBase", "Master");

		// One call loads the four tables together; each parser then reads its own row list from
		// the result under its m_ name.
		var tables = GetLocalFileMiniJson("attr,userExp,bandExp,cardExp") as Dictionary<string, object>;
		// With no data every cache stays null, so the base properties return null, and the level
		// maxima return 0.
		if (tables == null) {
			return;
		}

		InitMstAttr(tables);
		InitMstBandExp(tables);
		InitMstUserExp(tables);
		InitMstCardExp(tables);
	}

		/// <summary>
		/// Every base property calls InitBase before returning, so the first read of any of them
		/// fills all of them.
		/// </summary>
		public ElementInfo[] attr
		{
			get  {
				InitBase();
				return _attr;
			}
		}

		private void InitMstAttr(
			Dictionary<string, object> in_data
		) {
			// The empty list is only a placeholder; the out argument replaces it.
			List<object> lstData = new List<object>();
			if (Utility.CheckAndGetListData(in_data, "m_attr", out lstData)) {

				List<ElementInfo> lstAttr = new List<ElementInfo>();

				// The foreach casts each row to a dictionary, so a row of another type throws
				// InvalidCastException, and a row missing attr_id, attr_name or attr_img throws
				// KeyNotFoundException.
				foreach (Dictionary<string, object> item_data in lstData) {
					ElementInfo at = new ElementInfo();
					at.id = Utility.changeIntItem(item_data["attr_id"]);
					at.name = Utility.changeStringItem(item_data["attr_name"]);
					at.image_name = Utility.changeStringItem(item_data["attr_img"]);
					lstAttr.Add(at);
				}

				// The array keeps the table's row order.
				_attr = lstAttr.ToArray();
			}
		}


		public Dictionary<int, int> userExpLevel
		{
			get  {
				InitBase();
				return _userExpLevel;
			}
		}

		public Dictionary<int, int> userStaminaMaxLevel
		{
			get  {
				InitBase();
				return _userMaxStaminaLevel;
			}
		}

		public int userLevelMax
		{
			get  {
				InitBase();
				return _userLevelMax;
			}
		}

		private void InitMstUserExp(
			Dictionary<string, object> in_data
		) {
			List<object> lstData = new List<object>();
			if (Utility.CheckAndGetListData(in_data, "m_user_exp", out lstData)) {
				// Fresh dictionaries replace any earlier ones, so a reload does not collide with
				// keys left from a previous pass.
				_userExpLevel = new Dictionary<int, int>();
				_userMaxStaminaLevel = new Dictionary<int, int>();
				_userLevelMax = 0;

				foreach (object data in lstData) {
					// A row that is not a dictionary becomes null here and then throws at the
					// indexer below.
					Dictionary<string, object> item_data = data as Dictionary<string, object>;
					int exp = Utility.changeIntItem(item_data["user_exp"]);
					int lv = Utility.changeIntItem(item_data["user_level"]);
					int max_sta = 0;

					if (item_data.ContainsKey("stamina_max")) {
						max_sta = Utility.changeIntItem(item_data["stamina_max"]);
					}

					// Example: rows for levels 1, 2 and 99 leave _userLevelMax at 99, whether or
					// not the levels in between exist.
					if (lv > _userLevelMax) {
						_userLevelMax = lv;
					}

					// A repeated user_level makes Add throw ArgumentException, which stops parsing
					// with both dictionaries only partly filled.
					_userExpLevel.Add(lv, exp);
					_userMaxStaminaLevel.Add(lv, max_sta);
				}
			}
		}


		public Dictionary<int, int> bandExpLevel
		{
			get  {
				InitBase();
				return _bandExpLevel;
			}
		}

		public int bandLevelMax
		{
			get  {
				InitBase();
				return _bandLevelMax;
			}
		}

		private void InitMstBandExp(
			Dictionary<string, object> in_data
		) {
			List<object> lstData = new List<object>();
			if (Utility.CheckAndGetListData(in_data, "m_band_exp", out lstData)) {
				_bandExpLevel = new Dictionary<int, int>();
				_bandLevelMax = 0;

				foreach (object data in lstData) {
					Dictionary<string, object> item_data = data as Dictionary<string, object>;
					int exp = Utility.changeIntItem(item_data["band_exp"]);
					int lv = Utility.changeIntItem(item_data["band_level"]);

					// The maximum is tracked as in the user table; rows for levels 1 to 40 give
					// 40.
					if (lv > _bandLevelMax) {
						_bandLevelMax = lv;
					}

					// A repeated band_level throws ArgumentException.
					_bandExpLevel.Add(lv, exp);
				}
			}
		}


		public Dictionary<int, Dictionary<int, int>>  cardExp
		{
			get  {
				InitBase();
				return _cardExp;
			}
		}

		private void InitMstCardExp(
			Dictionary<string, object> in_data
		) {
			List<object> lstData = new List<object>();
			if (Utility.CheckAndGetListData(in_data, "m_card_exp", out lstData)) {
				_cardExp = new Dictionary<int, Dictionary<int, int>>();

				foreach (object data in lstData) {
					Dictionary<string, object> item_data = data as Dictionary<string, object>;
					int exp = Utility.changeIntItem(item_data["card_exp"]);
					int lv = Utility.changeIntItem(item_data["card_level"]);
					int card_type = Utility.changeIntItem(item_data["card_growth_type"]);

					// growth_category is read with 0 passed as the default, for rows that may lack
					// the column.
					int growth_category = Utility.changeIntItem(item_data, "growth_category", 0);

					// The inner dictionary is created on the first row of each growth type.
					// Example: rows (type 1, level 1), (type 1, level 2) and (type 2, level 1)
					// give two inner maps, holding two entries and one entry.
					if ( !_cardExp.ContainsKey(card_type) ) {
						_cardExp.Add(card_type, new Dictionary<int, int>());
					}

					// A repeated level within one growth type throws ArgumentException.
					_cardExp[card_type].Add(lv, exp);
					// gameConfig.dicExpGrowthCategory keeps the growth category from the first row
					// seen for each growth type; later rows of that type leave it unchanged.
					if(!gameConfig.dicExpGrowthCategory.ContainsKey(card_type)) {
						gameConfig.dicExpGrowthCategory.Add(card_type , growth_category);
					}
				}
			}
		}

		// ---------------------------------------------------------------
		// イベント
		// ---------------------------------------------------------------

		private Dictionary<int, GrowupCampaignInfo> _growupCampaign;
		/// <summary>
		/// Loads the growupCampaign table on first read; the value is null when the table or its
		/// m_growup_campaign list is missing.
		/// </summary>
		public Dictionary<int, GrowupCampaignInfo>	growupCampaign
		{
			get  { InitGrowupCampaign(); return _growupCampaign; }
		}

		private void InitGrowupCampaign()
		{
			if (_growupCampaign != null) {
				return;
			}
			AppDebug.Log("InitGrowupCampaign", "Master");

			var tables = GetLocalFileMiniJson("growupCampaign") as Dictionary<string, object>;
			if (tables == null) {
				return;
			}

			InitGrowupCampaignMst(tables);
		}

		/// <summary>
		/// Public, so a caller can pass its own parsed tables; doing so replaces the cached
		/// dictionary with one built from that data.
		/// </summary>
		public void InitGrowupCampaignMst(Dictionary<string ,object> in_data)
		{
			List<object> lstData = new List<object>();
			if (Utility.CheckAndGetListData(in_data, "m_growup_campaign", out lstData)) {
				_growupCampaign = new Dictionary<int, GrowupCampaignInfo>();
				foreach (object d in lstData) {
					Dictionary<string,object> item =d as Dictionary<string, object>;
					// Rows that are not dictionaries, or that lack seq_id, are skipped instead of
					// failing.
					if (item == null) continue;

					if(item.ContainsKey("seq_id")) {

						// seq_id is turned into text and parsed, so values stored as numbers or as
						// digit strings both work; non-numeric text throws FormatException and a
						// repeated id throws ArgumentException.
						_growupCampaign.Add( int.Parse( item["seq_id"].ToString()) , new GrowupCampaignInfo( item ));
					}
				}
			}
		}

		// ---------------------------------------------------------------
		// バンドスキル
		// ---------------------------------------------------------------

		private Dictionary<int, BandSkill> _bandSkill;

		private void InitBandSkill()
		{
			if (_bandSkill != null) {
				return;
			}
			AppDebug.Log("InitBandSkill", "Master");

			var tables = GetLocalFileMiniJson("bandSkill") as Dictionary<string, object>;
			if (tables == null) return;
			
			InitBandMstSkill(tables);
		}

		public Dictionary<int,BandSkill>	bandSkill
		{
			get  { InitBandSkill(); return _bandSkill; }
		}

		private void InitBandMstSkill(Dictionary<string, object> in_data)
		{
			List<object> lstData = new List<object>();
			if (Utility.CheckAndGetListData(in_data, "m_band_skill", out lstData)) {

					_bandSkill = new Dictionary<int, BandSkill>();

					foreach (object d in lstData) {
						Dictionary<string, object> item = d as Dictionary<string, object>;
						if ( item == null ) continue;
						// Rows without band_skill_id are skipped; a repeated id throws
						// ArgumentException.
						if (!item.ContainsKey("band_skill_id")) continue;

						_bandSkill.Add(
							int.Parse(item["band_skill_id"].ToString()), 
							new BandSkill(item));
					}
			}
		}

		// ---------------------------------------------------------------
		// ブースター
		// ---------------------------------------------------------------
		
		private Dictionary<int, BoosterInfo> _boostItem;
		/// <summary>
		/// Shop entries keyed by shop_item_id, loaded in the same call as _boostItem.
		/// </summary>
		private Dictionary<int, BoosterShopInfo> _boostItemShop;
		
		private void InitBoost()
		{
			// Both booster caches must be filled to skip loading; if either list is absent, every
			// access to either property reloads both tables.
			if (_boostItem != null && _boostItemShop != null) {
				return;
			}
			AppDebug.Log("InitBoost", "Master");

			var tables = GetLocalFileMiniJson("boostItem,boostItemShop") as Dictionary<string, object>;
			if (tables == null) {
				return;
			}
			
			InitMstBoostItem(tables);
			InitMstBoostItemShop(tables);
		}
		
		public Dictionary<int, BoosterInfo> boostItem
		{
			get  { InitBoost();	return _boostItem; }
		}
		
		private void InitMstBoostItem(Dictionary< string, object > in_data )
		{
			List<object> lstData = new List<object>();
			if (Utility.CheckAndGetListData(in_data, "m_boost_item", out lstData)) {
					
				_boostItem = new Dictionary<int, BoosterInfo>();
			    foreach( object d in lstData) {
			      Dictionary<string , object> item = d as Dictionary<string , object>;
			      if( item == null ) continue;
			      // Uses the same skip rules as the band skill table and is keyed by
			      // boost_item_id; a repeated id throws ArgumentException.
			      if(!item.ContainsKey("boost_item_id")) continue;

			      _boostItem.Add(
						int.Parse(item["boost_item_id"].ToString()),
						new BoosterInfo(item));
				}
			}
		}
		
		public Dictionary<int, BoosterShopInfo> boostItemShop
		{
			get  { InitBoost();	return _boostItemShop; }
		}
		
		private void InitMstBoostItemShop( Dictionary< string, object > in_data )
		{
			List<object> lstData = new List<object>();
			if (Utility.CheckAndGetListData(in_data, "m_boost_item_shop", out lstData)) {
				
				_boostItemShop = new Dictionary<int, BoosterShopInfo>();
			    foreach( object d in lstData) {
			      Dictionary<string , object> item = d as Dictionary<string , object>;
			      if( item == null ) continue;
			      // Rows without shop_item_id are skipped; a repeated shop_item_id throws
			      // ArgumentException.
			      if(!item.ContainsKey("shop_item_id")) continue;
			      
			      _boostItemShop.Add(
					int.Parse(item["shop_item_id"].ToString()),
					new BoosterShopInfo(item));
				}
			}
		}

	// ---------------------------------------------------------------
	// ボス敵
	// ---------------------------------------------------------------

	private Dictionary<int, BossInfo> _enemy;

	private void InitEnemy()
	{
		if (_enemy != null) {
			return;
		}
		AppDebug.Log("InitEnemy", "Master");

		var tables = GetLocalFileMiniJson("enemy") as Dictionary<string, object>;
		if (tables == null) {
			return;
		}

		// Calls the overload that takes the parsed tables; the parameterless InitEnemy is the lazy
		// entry point used by the property.
		InitEnemy(tables);
	}

		public Dictionary<int, BossInfo> enemy
		{
			get  { InitEnemy();	return _enemy; }
		}

	private void InitEnemy(Dictionary<string, object> in_data)
	{
			List<object> lstData = new List<object>();
			if (Utility.CheckAndGetListData(in_data, "m_enemy", out lstData)) {
				_enemy = new Dictionary<int, BossInfo>();
				foreach (object d in lstData) {
					BossInfo pBoss = new BossInfo();
					pBoss.setBossOne(d as Dictionary<string, object>);
					// The key is pBoss.id as it stands after setBossOne, so setBossOne must run
					// before Add; a repeated id throws ArgumentException.
					_enemy.Add(pBoss.id, pBoss);
				}
			}
	}

	// ---------------------------------------------------------------
	// BandBoard
	// ---------------------------------------------------------------

	private Dictionary<int, BandBoardPanelData> _panel;

	private void InitBandBoard()
	{
		if (_panel != null) {
			return;
		}
		AppDebug.Log("InitBandBoard", "Master");

		// Five tables are requested, but only the m_panel list is parsed here, into _panel.
		var tables = GetLocalFileMiniJson("board,bandBoard,panel,panelCondition,panelReward") as Dictionary<string, object>;
		if (tables == null) {
			return;
		}

		InitPanel(tables);

	}

		private void InitPanel(
			Dictionary<string, object> in_data
		) {
			List<object> lstData = new List<object>();
			if (Utility.CheckAndGetListData(in_data, "m_panel", out lstData)) {
				_panel = new Dictionary<int, BandBoardPanelData>();
				foreach (object d in lstData) {
					BandBoardPanelData pPanel = new BandBoardPanelData(d as Dictionary<string, object>);
					// Each panel is keyed by its panelId; a repeated panelId throws
					// ArgumentException.
					_panel.Add(pPanel.panelId, pPanel);
				}
			}
		}


		public Dictionary<int, BandBoardPanelData> panel
		{
			get  { InitBandBoard();	return _panel; }
		}

	// ---------------------------------------------------------------
	// エピソード解放
	// ---------------------------------------------------------------

	private Dictionary<int, MstEpisode> _episode;
	/// <summary>
	/// Shop entries are keyed by episode_id, so there is at most one shop entry per episode.
	/// </summary>
	private Dictionary<int, MstEpisodeShop> _episodeShop;

	private void InitEpisodeSelect()
	{
		// Needs both caches; if either is missing, every episode or episodeShop access reloads
		// both tables.
		if (_episode != null && _episodeShop != null) {
			return;
		}
		AppDebug.Log("InitBandBoard", "Master");
		
		var tables = GetLocalFileMiniJson("episode,episodeShop") as Dictionary<string, object>;
		if (tables == null) {
			return;
		}

		InitMstEpisode(tables);
		InitMstEpisodeShop(tables);
	}

		public Dictionary<int, MstEpisode> episode
	{
		get  { InitEpisodeSelect(); return _episode; }
	}

	private void InitMstEpisode(
		Dictionary<string, object> in_data
	) {
		List<object> lstData = new List<object>();
		if (Utility.CheckAndGetListData(in_data, "m_episode", out lstData)) {
			_episode = new Dictionary<int, MstEpisode>();
			foreach (object d in lstData) {
				MstEpisode pEpisode = new MstEpisode(d as Dictionary<string, object>);
				// A repeated episode_id throws ArgumentException.
				_episode.Add(pEpisode.episode_id, pEpisode);
			}
		}
	}

	public Dictionary<int, MstEpisodeShop> episodeShop
	{
		get  { InitEpisodeSelect(); return _episodeShop; }
	}

	private void InitMstEpisodeShop(
		Dictionary<string, object> in_data
	) {
		List<object> lstData = new List<object>();
		if (Utility.CheckAndGetListData(in_data, "m_episode_shop", out lstData)) {
			_episodeShop = new Dictionary<int, MstEpisodeShop>();
			foreach (object d in lstData) {
				MstEpisodeShop pEpisode = new MstEpisodeShop(d as Dictionary<string, object>);
				// Also keyed by episode_id, so two shop rows for one episode throw
				// ArgumentException.
				_episodeShop.Add(pEpisode.episode_id, pEpisode);
			}
		}
	}

	// ---------------------------------------------------------------
	// イベント
	// ---------------------------------------------------------------

	private Dictionary<int, EventInfo> _eventSimple;

	private void InitEvent()
	{
		if (_eventSimple != null) {
			return;
		}
		AppDebug.Log("InitEvent", "Master");
		
		var tables = GetLocalFileMiniJson("event") as Dictionary<string, object>;
		if (tables == null) {
			return;
		}
		
		InitMstEvent(tables);
	}

		public Dictionary<int, EventInfo> eventSimple
		{
			get  { InitEvent();	return _eventSimple; }
		}

		private void InitMstEvent(
				Dictionary<string, object> in_data
			) {
				List<object> lstData = new List<object>();
				if (Utility.CheckAndGetListData(in_data, "m_event", out lstData)) {
					_eventSimple = new Dictionary<int, EventInfo>();
					foreach (object d in lstData) {
						EventInfo pEvent = new EventInfo();
						pEvent.SetEventArchiveInfoOne(d as Dictionary<string, object>);
						// The key is event_id as set by SetEventArchiveInfoOne; a repeated
						// event_id throws ArgumentException.
						_eventSimple.Add(pEvent.event_id, pEvent);
					}
				}
			}


	// ---------------------------------------------------------------
	// ローディングTIPS
	// ---------------------------------------------------------------
	private List<LoadingAndTipsInfo> _loadingTips;

	private void InitLoadingTips()
	{
		if (_loadingTips != null) {
			return;
		}
		AppDebug.Log("InitLoadingTips", "Master");
		
		var tables = GetLocalFileMiniJson("loadingTips") as Dictionary<string, object>;
		if (tables == null) {
			return;
		}
		
		InitLoadingTips(tables);
	}

	/// <summary>
	/// Private; callers reach the tips only through GetRandomLoadingAndTips.
	/// </summary>
	private List<LoadingAndTipsInfo> loadingTips
	{
		get  { InitLoadingTips();	return _loadingTips; }
	}

	private void InitLoadingTips(Dictionary<string, object> in_data)
	{
		List<object> lstData = new List<object>();
		if (Utility.CheckAndGetListData(in_data, "m_loading_tips", out lstData)) {
			// The list keeps table order and uses no id key, so rows with repeated ids are all
			// kept.
			_loadingTips = new List<LoadingAndTipsInfo>();
			foreach (object d in lstData) {
				LoadingAndTipsInfo pTips = new LoadingAndTipsInfo();
				pTips.SetInfo(d as Dictionary<string, object>);
				_loadingTips.Add(pTips);
			}
		}
	}
	
	/// <summary>
	/// Builds a new list on every read, so each access rescans all tips against the current time.
	/// </summary>
	private List<LoadingAndTipsInfo> loadingTipsCurrent
	{
		get  {
			List<LoadingAndTipsInfo> loadingTipsCurrent = new List<LoadingAndTipsInfo>();
			// Device time shifted by UserData.server_date_diff; LoadingTipsOnDisplay then tests
			// each tip against this shifted time.
			DateTime currentTime = DateTime.Now.Add(UserData.server_date_diff);
			
			for (int i = 0; i < loadingTips.Count; i++)
			{
				LoadingAndTipsInfo LAT = loadingTips[i];
				if (LAT.LoadingTipsOnDisplay(currentTime)) {
					loadingTipsCurrent.Add(LAT);
				}
			}
			
			return loadingTipsCurrent;
		}
	}
	
	/// <summary>
	/// Picks up to in_getCount tips of one display type that are on display now and not listed in
	/// UserData.listLATOverlapCheck, and returns them under keys counting up from 0; returns null
	/// when there is no such tip.
	/// </summary>
	public Dictionary<int, LoadingAndTipsInfo> GetRandomLoadingAndTips(
		LoadingAndTipsInfo.DISP_TYPE in_dispType = LoadingAndTipsInfo.DISP_TYPE.NORMAL,
		int in_getCount = 1
	) {
		Dictionary<int, LoadingAndTipsInfo> dicCurrentInfo = new Dictionary<int, LoadingAndTipsInfo>();
		int visualIndex = 0;
		
		// Both the loop condition and the body read loadingTipsCurrent, and each read rebuilds the
		// filtered list.
		for (int i = 0; i < loadingTipsCurrent.Count; i++)
		{
			LoadingAndTipsInfo lod = loadingTipsCurrent[i];
			if (lod.displayType == (int)in_dispType) {
				if (!UserData.listLATOverlapCheck.Contains(lod.id)) {
					// Candidates are keyed by visualIndex, so dicCurrentInfo has consecutive keys
					// 0 to n-1, which the random picks below rely on.
					dicCurrentInfo.Add(visualIndex, lod);
					visualIndex++;
				}
				// Counts every tip of the requested type, including the ones skipped as already
				// seen.
				UserData.cntLoadingAndTips++;
			}
		}
		
		// When one candidate or none is left, the seen list is cleared so later calls can offer
		// every tip again. Example: with tips 4, 7 and 9, where 4 and 7 were seen, one candidate
		// remains and the list is cleared.
		if (visualIndex <= 1) {
			UserData.listLATOverlapCheck.Clear();
		}
		
		Dictionary<int, LoadingAndTipsInfo> dicReturnLAT = new Dictionary<int, LoadingAndTipsInfo>();
		
		if (dicCurrentInfo != null && dicCurrentInfo.Count > 0) {
			// With no more candidates than requested, all of them are returned in candidate order;
			// for example, 2 candidates and in_getCount 3 give keys 0 and 1.
			if (dicCurrentInfo.Count <= in_getCount) {
				for (int i = 0; i < dicCurrentInfo.Count; i++) {
					dicReturnLAT.Add(i, dicCurrentInfo[i]);
				}
				return dicReturnLAT;
			}
			
			int pickingIndex = 0;
			int cnt = 0;
			int max_limit = dicCurrentInfo.Count;
			System.Random rnd = new System.Random();
			
			// Draws candidate indices until enough distinct ones are collected; a repeated draw
			// adds nothing.
			while(dicReturnLAT.Count < in_getCount) {
				pickingIndex = rnd.Next(max_limit);
				
				if (!dicReturnLAT.ContainsKey(pickingIndex)){
					dicReturnLAT.Add(pickingIndex, dicCurrentInfo[pickingIndex]);
				}
				
				// The loop ends after its 1002nd draw even if it is short, so the result can hold
				// fewer than in_getCount entries.
				if (cnt > 1000)
					break;
				cnt++;
			}
			
			// Renumbers the picks from 0 in the order Values yields them. Example: draws 3 then 0
			// from five candidates become {0: candidate 3, 1: candidate 0}.
			Dictionary<int, LoadingAndTipsInfo> dicSortedLAT = new Dictionary<int, LoadingAndTipsInfo>();
			int sortedCnt = 0;
			foreach(LoadingAndTipsInfo lat_info in dicReturnLAT.Values)
			{
				dicSortedLAT.Add(sortedCnt,lat_info);
				sortedCnt++;
			}
			return dicSortedLAT;
		}
		// Returns null, not an empty dictionary, when there is no candidate.
		return null;
	}

	// ---------------------------------------------------------------
	// 楽曲
	// ---------------------------------------------------------------

	private Dictionary<int, MusicInfo> _music;

	public Dictionary<int, MusicInfo> music
	{
		get { InitMusic(); return _music; }
	}

	private void InitMusic()
	{
		if (_music != null) { return; }

		// Made before the load, so it is empty, not null, while the cache holds no music; saving the
		// master data resets the pack, and the next read loads the songs.
		_music = new Dictionary<int, MusicInfo>();
		var tables = GetLocalFileMiniJson("music") as Dictionary<string, object>;
		List<object> lstData;
		if (tables != null && Utility.CheckAndGetListData(tables, "m_music", out lstData)) {
			foreach (Dictionary<string, object> item_data in lstData) {
				MusicInfo pData = new MusicInfo {
					id = Utility.changeIntItem(item_data, "music_id"),
					title = Utility.changeStringItem(item_data, "music_name"),
					band_id = Utility.changeIntItem(item_data, "band_id"),
					jacket_name = Utility.changeStringItem(item_data, "record_jacket"),
					mp3_name = Utility.changeStringItem(item_data, "mp3_name"),
					version = Utility.changeFloatItem(item_data, "version"),
					base_speed = Utility.changeFloatItem(item_data, "base_speed", 1f),
				};
				_music.Add(pData.id, pData);
			}
		}
	}

	// ---------------------------------------------------------------
	// 楽曲グレード
	// ---------------------------------------------------------------
	
	private List<MusicGradeInfo> _musicGrade;
	
	private void InitMusicGrade()
	{
		if (_musicGrade != null) {
			return;
		}
		AppDebug.Log("InitMusicGrade", "Master");
		
		var tables = GetLocalFileMiniJson("musicGrade") as Dictionary<string, object>;
		if (tables == null) {
			return;
		}
		
		InitMstMusicGrade(tables);
	}
	
	public List<MusicGradeInfo> musicGrade
	{
		get  { InitMusicGrade();	return _musicGrade; }
	}
	
	private void InitMstMusicGrade(Dictionary<string, object> in_data)
	{
		List<object> lstData = new List<object>();
		if (Utility.CheckAndGetListData(in_data, "m_music_grade", out lstData)) {
			// Kept as a list in table order, with no key.
			_musicGrade = new List<MusicGradeInfo>();
			foreach (object d in lstData) {
				MusicGradeInfo pMusicGrade = new MusicGradeInfo(d as Dictionary<string, object>);
				_musicGrade.Add(pMusicGrade);
			}
		}
	}

	// ---------------------------------------------------------------
	// アイテム
	// ---------------------------------------------------------------

	private Dictionary<int, Dictionary<int, MstItemData>> _item;

	public Dictionary<int, Dictionary<int, MstItemData>> item
	{
		get  { InitItem(); return _item; }
	}

	private void InitItem()
	{
		if (_item != null) { return; }

		AppDebug.Log("InitItem", "Master");

		var tables = GetLocalFileMiniJson("item") as Dictionary<string, object>;

		// If the load returns null, _item stays null and the next access tries again.
		if (tables != null) {
			List<object> lstData = new List<object>();
			if (Utility.CheckAndGetListData(tables, "m_item", out lstData)) {

				_item = new Dictionary<int, Dictionary<int, MstItemData>>();

				foreach (object data in lstData) {

					Dictionary<string, object> item_data = data as Dictionary<string, object>;

					MstItemData pData = new MstItemData(item_data);

					// Items are grouped by item_type and then keyed by item_id within the group; a
					// repeated item_id within one type throws ArgumentException.
					if (_item.ContainsKey(pData.item_type)) {
						_item[pData.item_type].Add(pData.item_id, pData);
					} else {
						_item.Add(pData.item_type, new Dictionary<int, MstItemData>() {{pData.item_id, pData}});
					}
				}
			}
		}
	}

	// ---------------------------------------------------------------
	// ルームアイテム
	// ---------------------------------------------------------------
	
	private Dictionary<int, MstRoomItemData> _roomItem;
	
	public Dictionary<int, MstRoomItemData> roomItem
	{
		get { InitRoomItem(); return _roomItem; }
	}
	
	private void InitRoomItem()
	{
		if (_roomItem != null) { return; }
		
		AppDebug.Log("InitRoomItem", "Master");
		
		var tables = GetLocalFileMiniJson("roomItem") as Dictionary<string, object>;
		
		if (tables != null) {
			List<object> lstData = new List<object>();
			if (Utility.CheckAndGetListData(tables, "m_room_item", out lstData)) {
				
				_roomItem = new Dictionary<int, MstRoomItemData>();
				
				foreach (object data in lstData) {					
					Dictionary<string, object> item_data = data as Dictionary<string, object>;
					MstRoomItemData pData = new MstRoomItemData(item_data);
					
					// Keyed by room_item_id; a repeated id throws ArgumentException.
					_roomItem.Add(pData.room_item_id, pData);
				}
			}
		}
	}

	// ---------------------------------------------------------------
	// アバターアイテム
	// ---------------------------------------------------------------
	
	private Dictionary<int, MstAvatarItemData> _avatarItem;
	
	public Dictionary<int, MstAvatarItemData> avatarItem
	{
		get { InitAvatarItem(); return _avatarItem; }
	}
	
	private void InitAvatarItem()
	{
		if (_avatarItem != null) { return; }
		
		AppDebug.Log("InitAvatarItem", "Master");
		
		var tables = GetLocalFileMiniJson("avatarItem,avatarParts") as Dictionary<string, object>;
		
		if (tables != null) {
			List<object> lstData = new List<object>();
			// The dictionary is created before either list is read, so it is non-null and empty
			// when both lists are absent, and later accesses do not reload.
			_avatarItem = new Dictionary<int, MstAvatarItemData>();

			if (Utility.CheckAndGetListData(tables, "m_avatar_item", out lstData)) {
				foreach (object data in lstData) {
					MstAvatarItemData pData = new MstAvatarItemData(new MiniJsonData(data));
					_avatarItem.Add(pData.avatar_item_id, pData);
				}
			}

			// アバターパーツは同じと判定付けとく
			if (Utility.CheckAndGetListData(tables, "m_avatar_parts", out lstData)) {
				foreach (object data in lstData) {
					MstAvatarItemData pData = new MstAvatarItemData(new MiniJsonData(data));
					// Parts share one key space with items, so a part whose avatar_item_id matches
					// an item's id throws ArgumentException.
					_avatarItem.Add(pData.avatar_item_id, pData);
				}
			}
		}
	}

	// ---------------------------------------------------------------
	// ファクトリ
	// ---------------------------------------------------------------
	
	private Dictionary<int, MstFactoryData> _factory;
	
	public Dictionary<int, MstFactoryData> factory
	{
		get { InitFactory(); return _factory; }
	}
	
	private void InitFactory()
	{
		if (_factory != null) { return; }
		
		AppDebug.Log("InitFactory", "Master");
		
		var tables = GetLocalFileMiniJson("factory") as Dictionary<string, object>;
		
		if (tables != null) {
			List<object> lstData = new List<object>();
			// Created before the list check, as with avatar items, so a table without m_factory
			// still counts as loaded.
			_factory = new Dictionary<int, MstFactoryData>();

			if (Utility.CheckAndGetListData(tables, "m_factory", out lstData)) {
				foreach (object data in lstData) {
					MstFactoryData pData = new MstFactoryData(new MiniJsonData(data));
					// Keyed by event_id, so there is one factory entry per event; a repeated
					// event_id throws ArgumentException.
					_factory.Add(pData.event_id, pData);
				}
			}
		}
	}
}


// ---------------------------------------------------------------
//
// ---------------------------------------------------------------
//
// システムリソースのキャッシュ情報
//
// ---------------------------------------------------------------
public class SystemDataPack : DataPack
{
	/// <summary>
	/// Created on the first read of instance and kept until Reset.
	/// </summary>
	private static SystemDataPack _instance;
	public static SystemDataPack instance {
		get {
			if (_instance != null) {
				return _instance;
			}
			_instance = new SystemDataPack();
			return _instance;
		}
	}

	public static void Reset()
	{
		_instance = null;
	}

	// ---------------------------------------------------------------
	private SystemDataPack(){}
	// ---------------------------------------------------------------

	public void ResetSys()
	{
		// Clears only the checksum cache and keeps this instance; the next access loads
		// sys_resource again.
		_sysResourceFileNameMD5 = null;
	}

	// ---------------------------------------------------------------
	// システムリソースマスター
	// ---------------------------------------------------------------

	private Dictionary<string, object> _sysResourceFileNameMD5;

	/// <summary>
	/// The getter requests the load with no callback and isUseThread left false, then returns
	/// whatever the field holds.
	/// </summary>
	private Dictionary<string, object> sysResourceFileNameMD5 {
		get { InitSysResource(null); return _sysResourceFileNameMD5; }
	}



	public bool IsExistsSysResource()
	{
		// True when the map is already cached; otherwise checks only whether the sys_resource
		// table file exists, without loading it.
		if (_sysResourceFileNameMD5 != null) { return true; }

		return File.Exists(GetTablePath("sys_resource"));
	}

	public void InitSysResource(System.Action cb = null, bool isUseThread = false)
	{
		// Hands a work delegate and a completion delegate to ThreadMonoManager, passing
		// isUseThread through.
		ThreadMonoManager.instance.RequestWork(delegate { // 別スレッド
			// When the map is already cached the work does nothing, but the completion callback
			// still runs.
			if (_sysResourceFileNameMD5 != null) { return; }

			var tables = GetLocalTableMiniJson("sys_resource") as Dictionary<string, object>;
			// The map is kept only when the loaded table has a sys_resource entry that is a
			// dictionary; otherwise the cache stays null.
			if (tables != null && tables.ContainsKey("sys_resource")) {
				_sysResourceFileNameMD5 = tables["sys_resource"]  as Dictionary<string, object>;
			}
		}, delegate(ThreadMonoManager.Job job) { // [スレッド終了後にmain]
			// cb runs after the work whether or not the map was loaded.
			if (cb != null) { cb(); }
		}, isUseThread);
	}


	public string GetSysResourceMD5(string fileName)
	{
		// Returns null when there is neither a cached map nor a table file.
		if (!IsExistsSysResource()) { return null; }

		// Looks up the checksum by file name, with null as the default for names not in the map.
		return Utility.changeStringItem(sysResourceFileNameMD5, fileName, null);
	}
}



// ---------------------------------------------------------------
//
// ---------------------------------------------------------------
//
// ユーザーデータ絡みのキャッシュ
//
// ---------------------------------------------------------------
public class UserDataPack : DataPack
{
	/// <summary>
	/// Created on the first read of instance and kept until Reset.
	/// </summary>
	private static UserDataPack _instance;
	public static UserDataPack instance {
		get {
			if (_instance != null) {
				return _instance;
			}
			_instance = new UserDataPack();
			return _instance;
		}
	}

	public static void Reset()
	{
		_instance = null;
	}

	// ---------------------------------------------------------------
	private UserDataPack(){}
	// ---------------------------------------------------------------

	//--------------------------------------------------------------------
	// デッキ
	//--------------------------------------------------------------------

		public List<DeckInfo> deckList{
			get {
				// Reads DeckData.deckList on every access; nothing is cached here.
				return DeckData.deckList;
			}
		}
}
