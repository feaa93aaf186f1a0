/*
 * Keeps the client's server addresses and the relative paths of its server calls in one static
 * class. A ServerInfo holds an API base, an API directory, an api_url_ssl address, a cdn_url
 * address and a display tag. It can be built from literal strings, from a parsed dictionary or
 * from AppData, and each constructor computes the combined api_url once. currentServer returns
 * whatever is in _currentServer and otherwise falls back to the RELEASE entry of serverList. The
 * home, dir, home_dir, home_dir_ssl, server_md and Data_Path properties read through it on every
 * access. The path constants are relative, and ignoreToken joins several of them to home_dir,
 * while CheckVerUpStructureDir swaps asset folder names based on a version number.
 */
using System.Collections.Generic;

public static class serverConfig
{
    /* 各コード内からの呼び出しを制限するため static class にしてます。 */
    public const string	UNITY_VER_53X_ASSET_PARENT_DIR = "u5_3";
    /// <summary>
    /// These two folder names are the search and replacement strings of CheckVerUpStructureDir.
    /// Every occurrence of the u5_3 value anywhere in a path is replaced, so "x/u5_3/y" becomes
    /// "x/u5_5/y". The two values must therefore differ, and the old one must not appear inside
    /// unrelated path text.
    /// </summary>
    public const string	UNITY_VER_55X_ASSET_PARENT_DIR = "u5_5";

    /// <summary>
    /// These are the keys of serverList, and only RELEASE has an entry there. Indexing serverList
    /// with any other member, including CUSTOM at 9999, throws KeyNotFoundException until an entry
    /// for that member is added. NONE is 0, which is the value an unassigned ServerType field
    /// holds.
    /// </summary>
    public enum ServerType
    {
        NONE		= 0,
        RELEASE    	= 1,
        STG    		= 2,
        DEV01		= 3,
        DEV02		= 4,
        DEV03		= 5,
        DEV04		= 6,
        CUSTOM		= 9999
    };
    /// <summary>
    /// Numbering starts at 1, so the default value 0 of an OsType variable matches no member.
    /// device_os exposes these values as plain ints rather than as the enum.
    /// </summary>
    public enum OsType
    {
        ANDROID = 1,
        IOS		= 2
    };

    /// <summary>
    /// Holds one server's address set. Every field except server_tag is readonly, so api_url stays
    /// equal to api_url_base plus api_dir for the object's whole life. Moving to another server
    /// therefore means replacing the whole object in _currentServer, not editing it.
    /// </summary>
    public class ServerInfo
    {
        public readonly string api_url_base;
        public readonly string api_dir;
        /// <summary>
        /// Each constructor builds this value by concatenation with no separator added. The base
        /// must therefore end in "/", and the directory must carry its own trailing "/". For
        /// example, a base "h/" and a directory "1/" give "h/1/", and the relative call paths
        /// further down are then appended to that directly.
        /// </summary>
        public readonly string api_url;
        public readonly string api_url_ssl;
        public readonly string cdn_url;
        /// <summary>
        /// This has the same value as the outer serverConfig.Hash_Dir, but the two are separate
        /// constants, so changing one leaves the other as it was.
        /// </summary>
        public const string Hash_Dir = "hash/";
        /// <summary>
        /// This is the only writable field. It is set to string.Empty before any constructor body
        /// runs, which is why the dictionary constructor's early return still leaves it empty
        /// rather than null. Being writable is also what lets AddWarningText append to it later.
        /// </summary>
        public string server_tag = string.Empty;

        /// <summary>
        /// Takes the parts in the order base, directory, api_url_ssl, cdn_url and tag, which is the
        /// order the serverList entries use. No trailing "/" is checked or added, so each literal
        /// must already be shaped as the field comments require.
        /// </summary>
        public ServerInfo(string home, string dir, string ssl, string cdn, string server_md)
        {
            this.api_url_base	= home;
            this.api_dir		= dir;
            this.api_url		= home + dir;
            this.api_url_ssl	= ssl;
            this.cdn_url		= cdn;
            this.server_tag		= server_md;
        }

        /// <summary>
        /// Accepts an untyped parsed value. Anything that is not a Dictionary&lt;string,
        /// object&gt;, including null, makes the constructor return at once. An object built that
        /// way keeps api_url_base, api_dir, api_url, api_url_ssl and cdn_url null, with only
        /// server_tag set to string.Empty.
        /// </summary>
        public ServerInfo(object in_json)
        {
            Dictionary<string, object> server_info = in_json as Dictionary<string, object>;
            if (server_info == null) return;

            // Each value is read with string.Empty passed as the fallback. The directory comes
            // from the key "api_url_dir", not "api_dir", so any stored dictionary must use that
            // key name.
            this.api_url_base	= Utility.changeStringItem(server_info, "api_url_base", string.Empty);
            this.api_dir		= Utility.changeStringItem(server_info, "api_url_dir", string.Empty);
            // This is derived from the two values just read, not taken from a stored key, so
            // api_url is again exactly base plus directory, with no separator inserted.
            this.api_url		= api_url_base + api_dir;
            this.api_url_ssl	= Utility.changeStringItem(server_info, "api_url_ssl", string.Empty);
            this.cdn_url		= Utility.changeStringItem(server_info, "cdn_url", string.Empty);
            this.server_tag		= Utility.changeStringItem(server_info, "server_tag", string.Empty);
        }

        /// <summary>
        /// Reads the same six keys as the dictionary constructor, "api_url_dir" included. It goes
        /// through AppData's indexer and a string cast, and unlike the dictionary constructor it
        /// passes no fallback value.
        /// </summary>
        public ServerInfo(AppData data)
        {
            this.api_url_base	= (string)data["api_url_base"];
            this.api_dir		= (string)data["api_url_dir"];
            this.api_url		= api_url_base + api_dir;
            this.api_url_ssl	= (string)data["api_url_ssl"];
            this.cdn_url		= (string)data["cdn_url"];
            this.server_tag		= (string)data["server_tag"];
        }

        /// <summary>
        /// サーバー情報に不正な文字が含まれていた場合 server_tag の文字列に警告文を加える。
        /// </summary>
        public void AddWarningText()
        {
            // Each call appends another newline and the two-line notice, so calling it twice shows
            // the notice twice. Only server_tag changes, so the loaded addresses stay as they
            // were. The notice then appears in whatever server_md returns.
            this.server_tag	+=	"\n" +
                            	"※端末内のサーバーデータに不正な文字が含まれています。\n" +
                            	"  [m_env_debug_url]の設定データをご確認ください。";
        }
    }

    /// <summary>
    /// 適切なサーバー情報が読み込まれていない場合に使用するサーバー情報リスト。
    /// </summary>
    public static System.Collections.Generic.Dictionary<ServerType, ServerInfo> serverList = new System.Collections.Generic.Dictionary<ServerType, ServerInfo>()
    {
        ////////////////////////////////////////////////////////////////////////
        // 各サーバー情報を追加する場合
        // 追加するサーバー情報に対応する ServerType の情報を追加してください。

        // ※ apk ファイルが全てのサーバーに対応できるようにするため
        //    リリース用のサーバー情報以外を削除しないでください。
        // ※ サーバー情報の末尾は ""/"" で終了するように構成してください。

        // 本番サーバー情報。
        { ServerType.RELEASE,	new ServerInfo	( "http://api.app.example/",
																				"1/",
																				"https://auth.app.example/1/",
                                                                                "http://cdn.app.example/download/",
                                                                                "RELEASE" ) },
    };

    /// <summary>
    /// 使用中のサーバー情報。
    /// </summary>
    static public ServerInfo _currentServer = null;

    /// <summary>
    /// A lazy getter that prefers the public _currentServer and otherwise caches the RELEASE entry.
    /// ignoreToken's initializer reaches this getter through home_dir during type initialization.
    /// As a result, _currentServer already holds the RELEASE entry before outside code can read or
    /// assign it.
    /// </summary>
    static public ServerInfo currentServer
    {
        get
        {
            // Any non-null object assigned to _currentServer wins here. The address properties
            // below call this getter on every access, so they follow a later reassignment
            // immediately, unlike ignoreToken.
            if (_currentServer != null) return _currentServer;

            // The RELEASE entry must stay in serverList. The Dictionary indexer throws
            // KeyNotFoundException when the key is missing, and that exception would then come out
            // of every address property.
            _currentServer = serverList[ServerType.RELEASE];
            return _currentServer;
        }
    }

    /// <summary>
    /// サーバーホーム。
    /// </summary>
    static public string home
    {
        get
        {
            // Returns only the base, without the directory that home_dir adds.
            return currentServer.api_url_base;
        }
    }

    /// <summary>
    /// サーバーディレクトリ。
    /// </summary>
    static public string dir
    {
        get
        {
            // Returns the directory part on its own; home_dir already has it joined to the base.
            return currentServer.api_dir;
        }
    }

    /// <summary>
    /// 通信用基礎アドレス。
    /// </summary>
    static public string home_dir
    {
        get
        {
            // Returns base plus directory, precomputed by the ServerInfo constructor. The relative
            // call paths in this class are joined to this value, as ignoreToken shows.
            return currentServer.api_url;
        }
    }

    /// <summary>
    /// 通信用基礎アドレス(https)。
    /// </summary>
    static public string home_dir_ssl
    {
        get
        {
            // Comes straight from the third constructor argument or from the "api_url_ssl" key.
            // Nothing is joined to it here, so any directory it needs must already be part of the
            // stored value.
            return currentServer.api_url_ssl;
        }
    }

    /// <summary>
    /// タイトルに表記するサーバー識別子。
    /// </summary>
    static public string server_md
    {
        get
        {
            // Returns server_tag as it currently stands, including any notices appended by
            // AddWarningText.
            return currentServer.server_tag;
        }
    }

    /// <summary>
    /// Ver2.0向けCDNアドレス。
    /// </summary>
    static public string Data_Path
    {
        get
        {
            // Maps to cdn_url, which is the fourth constructor argument or the "cdn_url" key.
            return currentServer.cdn_url;
        }
    }

    static public int device_os
    {
        get
        {
            // Always reports ANDROID as its integer value 1, because no platform check is made
            // here.
            return (int)OsType.ANDROID;
        }
    }

    /// <summary>
    /// バージョン番号が 473 を超える場合、パス中の u5_3 を u5_5 に置き換えた値を返す。
    /// それ以外の場合は、指定した文字列をそのまま返す。
    /// </summary>
    static public string CheckVerUpStructureDir(string in_path)
    {
        // The version is a literal string split on dots. The next line indexes parts 0 to 2, so a
        // string with fewer than three parts would throw IndexOutOfRangeException there.
        string[] ver_list = "5.0.1".Split('.');
        // The parts are joined without separators, so "5.0.1" becomes "501".
        string   ver_word = ver_list[0]+ver_list[1]+ver_list[2];
        // int.Parse turns "501" into 501. A part containing anything other than digits would make
        // it throw FormatException.
        int      ver_num  = int.Parse(ver_word);

        // With the literal above, 501 > 473 holds, so every call returns the path with each u5_3
        // folder name replaced by the u5_5 one. A path without that name comes back unchanged. A
        // null in_path throws NullReferenceException from Replace.
        return (ver_num > 473) ? in_path.Replace(UNITY_VER_53X_ASSET_PARENT_DIR, UNITY_VER_55X_ASSET_PARENT_DIR) : in_path;
    }

    /// <summary>
    /// This top-level copy has the same value as ServerInfo.Hash_Dir, but the two constants are not
    /// linked, so changing one does not change the other.
    /// </summary>
    public const string Hash_Dir = "hash/";

    /// <summary>
    /// Builds full addresses from home_dir plus eight relative paths. Static initializers run in
    /// textual order, so serverList and _currentServer must stay declared above this one, or
    /// home_dir would hit a null serverList. The array captures the RELEASE api_url and is not
    /// rebuilt when _currentServer is later replaced. It is also neither const nor readonly, so its
    /// contents can change at runtime.
    /// </summary>
    public static string[] ignoreToken = new string[]{
        home_dir + idx_getStory,
        home_dir + idx_getMovie,
        home_dir + sys_getCopy,
        home_dir + sys_getCredit,
        home_dir + idx_cancel,
        home_dir + idx_check,
        home_dir + idx_getTips,
        home_dir + idx_getBanner
    };

    /// <summary>
    /// A relative path like the call paths below, but it names a plain text file rather than a
    /// controller/method pair.
    /// </summary>
    public const string chk_maintenance	= "m/maintenance.txt";
    /// <summary>
    /// Unlike every other entry this is an absolute address, not a path relative to home_dir.
    /// fb_get_friendlist starts with "?", so it is a query string that follows a path rather than a
    /// path itself.
    /// </summary>
    public const string fb_grapth_root	= "https://graph.facebook.com/";
    public const string fb_get_friendlist = "?fields=friends,id";
    public const string fb_access_long	= "oauth/access_token";

    public const string sbrPortal_create                = "sbrPortal/create";
    public const string sbrPortal_getPortalId           = "sbrPortal/getPortalId";
    public const string sbrPortal_changePassword        = "sbrPortal/changePassword";
    public const string sbrPortal_transferNew           = "sbrPortal/transferNew";
    public const string sbrPortal_transferNewByTransferId  = "sbrPortal/transferNewByTransferId";

    /// <summary>
    /// From here on each constant is a controller/method path relative to home_dir. Casing differs
    /// between entries, for example "News/" and "Index/" next to "index/", and every string is kept
    /// exactly as written.
    /// </summary>
    public const string startup_createUser	= "startup/createUser";
    public const string startup_getTitle	= "startup/getTitle";
    public const string startup_login		= "startup/login";
    public const string startup_getStartUserData = "startup/getStartUserData";
    public const string startup_blank		= "startup/blank";
    public const string idx_parchase		= "index/purchaseCoin";
    public const string idx_parchaseAndroid = "index/purchaseCoinAndroid";
    public const string idx_purCancel		= "index/purchaseCancel";
    public const string idx_transfer		= "index/createTransfer";
    public const string idx_check			= "index/checkTransfer";
    public const string idx_cancel			= "index/cancelTransfer";
    public const string idx_getMovie		= "index/getUnityMovie";
    /// <summary>
    /// ignoreToken refers to this constant and to several nearby index/ and system/ ones by name,
    /// not by copied text. Changing a value here therefore changes that list too.
    /// </summary>
    public const string idx_getStory        = "story/index";
    public const string idx_gethelp			= "index/getHelp";
    public const string idx_getTips         = "index/getTips";
    public const string idx_getBanner       = "index/getBanner";
    public const string sys_getCredit		= "system/getCredit";
    public const string sys_getCopy			= "system/getCopyright";
    public const string sys_getServerTime   = "system/getServerTime";
    public const string ver_getbar			= "index/checkVersion";
    public const string idx_getNews			= "News/getList";
    public const string index_getVariousImageAll= "Index/getVariousImageAll";
    public const string index_getHome		= "home/top";
    public const string index_getMenuInvisible = "index/getMenuInvisible";
    /// <summary>
    /// master_getSys, declared just below, differs in kind from its neighbours. It is a static
    /// field rather than a const, so it can be reassigned at runtime and cannot be used where a
    /// compile-time constant is required, such as a case label.
    /// </summary>
    public const string master_get			= "master/getEnc";
    // 内部コード取得用APIのURL
    public static string master_getSys	= "master/getSysEnc";

    public const string exec_checkin        = "checkin/execCheckin";
    public const string check_checkin       = "checkin/checkCheckin";

    public const string shop_getHappybagList	= "Shop/getHappybagList";
	public const string shop_purchaseItem		= "Shop/purchaseItem";
	public const string shop_purchaseItemAndroid= "Shop/purchaseItemAndroid";
	public const string shop_purchaseCancel		= "Shop/purchaseCancel";
    public const string shop_getHappybagOne		= "Shop/getHappybagOne";
	public const string lgin_rcvLoginBonus  	= "loginReward/receiveLoginBonus";
    public const string lgin_loginBounsAll  	= "loginBonus/getLoginBonusAll";
    public const string lgin_subLoginBonus  	= "subLoginBonus/index";

    public const string shop_benefitsInfo       = "MelodisianBenefit/getMelodisianBenefitsInfo";

    public const string shop_getPackList        = "Shop/getPackList";
    public const string shop_purchaseItemPack   = "Shop/purchaseItemPack";
    public const string shop_purchaseItemAndroidPack    = "Shop/purchaseItemAndroidPack";
    public const string shop_purchaseCancelPack = "Shop/purchaseCancelPack";
    public const string shop_getPackOne         = "Shop/getPackOne";

    public const string usr_getDat			= "user/getUser";
    public const string usr_chkStamina		= "user/checkStamina";
    public const string usr_option			= "user/updateOption";
    public const string usr_getProfile      = "player/getProfile";
    public const string usr_updName         = "user/updateNickname";
    public const string usr_devToken        = "user/updateDeviceToken";
    public const string usr_sendInquiry     = "system/sendContact";

    public const string sub_updTutorial     = "subTutorial/setSubTutorialStatus";
    public const string sub_getTutorial     = "subTutorial/getSubTutorialStatus";

    public const string tutorial_updateData = "orientation/updateStatus";

    public const string review_getUserReviewData	= "review/getUserReviewData";
    public const string review_setUserReviewData	= "review/setUserReviewData";

    public const string pre_befReg          = "present/givePreEntryIncentive";

    public const string usr_getUserMaxScore = "user/getUserMaxScore";
    public const string usr_searchID	= "player/searchUserByInviteCode";
    public const string usr_searchNickName	= "player/searchUserByNickname";
    public const string usr_searchFaceBook	= "user/searchUserByFacebook";
    public const string usr_cureSTM		= "user/cureStaminaAll";
    public const string player_getCureInfo	= "player/getCureInfo";
    public const string player_cureStamina	= "player/cureStamina";
    public const string quest_rankFaceBook = "quest/getFacebookFriendRanking";
    public const string quest_getExtraStage = "quest/getStageGiftExtraMaster";
    public const string usr_updateComment = "user/updateUserComment";
    public const string gameReady_getUserBandList = "GameReady/getUserBandList";
    public const string gameReady_getGameSupportFriendList = "GameReady/getGameSupportFriendList";

    public const string liveTour_getBandList	= "LiveTour/getBandList";
    public const string liveTour_getStageList	= "LiveTour/getStageList";
    public const string liveTour_selectBossChallenge	= "LiveTour/selectBossChallenge";
    public const string liveTour_execTour		= "LiveTour/execTour";
    public const string liveTour_resultTour		= "LiveTour/resultTour";
    public const string liveTour_getFriendRanking = "LiveTour/getFriendRanking";
    public const string liveTour_getMyRankingMulti = "LiveTour/getMyRankingMulti";
    public const string ranking_getRanking = "Ranking/getRanking";
    public const string ranking_getMyRanking = "Ranking/getMyRanking";

    public const string tor_getTour			= "tour/getTour";
    public const string tor_getTourMaster	= "tour/getTourMaster";
    /// <summary>
    /// Several groups in this list point at the cache/ controller rather than at their own feature
    /// controller: tour, training, card merge, limit break, gacha, recycle and present.
    /// </summary>
    public const string tor_getTourToken	= "cache/setTourToken";
    public const string tor_execTour		= "tour/execTour";
    public const string tor_resultGame		= "tour/resultTour";
    public const string tor_getSuppor		= "tour/getTourFriendList";
    public const string tour_getStageRanking	= "tour/getStageRanking";
    public const string tour_getFriendRanking	= "tour/getFriendRanking";
    public const string tour_checkAddTour	= "tour/createAddTour";
    public const string tourNew_getSpotList = "TourNew/getSpotList";
    public const string tourNew_getAreaList = "TourNew/getAreaList";
    public const string tourNew_getAllAreaList = "TourNew/getAllAreaList";
    public const string tourNew_getStageList = "TourNew/getStageList";
    public const string tourNew_getTourFriendList = "TourNew/getTourFriendList";
    public const string tourNew_execTour = "TourNew/execTour";
    public const string tourNew_resultTour = "TourNew/resultTour";
    public const string tourNew_filterBandList = "TourNew/filterBandList";
    public const string tourNew_filterAreaListByBand = "TourNew/filterAreaListByBand";
    public const string tourNew_getStageRanking	= "TourNew/getStageRanking";
    public const string tourNew_getFriendRanking	= "TourNew/getFriendRanking";
    public const string miniEvent_getMiniEventData = "MiniEvent/getMiniEventData";
    public const string miniEvent_execMiniEvent = "MiniEvent/execMiniEvent";
    public const string miniEvent_resultMiniEvent = "MiniEvent/resultMiniEvent";

    public const string training_getStudio  = "training/getStudioDataAll";
    public const string training_getTrainingToken = "cache/setTrainigToken";
    public const string training_execTraining = "TrainingNew/execTraining";
    public const string training_resultTraining = "TrainingNew/resultTraining";

    /// <summary>
    /// These two entries, and the event_ stage entries from getStageRoulette through getEventData,
    /// hold only a method name with no controller directory, unlike the rest of the list.
    /// </summary>
    public const string resultMusicGame		= "resultMusicGame";
    public const string execMusicGame		= "execMusicGame";

    public const string event_getStageRoulette	= "getStageRoulette";
    public const string event_stopStageRoulette	= "stopStageRoulette";
    public const string event_getAreaList = "getAreaList";
    public const string event_getStageList = "getStageList";
    public const string event_getSpotList = "getSpotList";
    public const string event_getEventData	= "getEventData";
    public const string event_getEventList	= "EventManager/getEventList";
    public const string event_topOpen = "EventManager/topOpen";
    public const string event_getBonusList = "EventManager/getBonusList";
    public const string event_openEventEpisode = "EventManager/openEventEpisode";
    public const string event_getEventBanner = "Event/getEventBanner";
    public const string event_rankingData = "Event/rankingData";
    public const string event_highScoreStageRanking = "Event/rankingStageData";
    public const string event_highScoreAreaRanking = "Event/rankingAreaData";
    public const string event_bonusList = "Event/bonusList";
    public const string event_getEventMaster = "Event/getEventMaster";
    public const string event_getBoostItemList = "Event/getBoostItemList";
    /// <summary>
    /// The number in these names matches the EventType{0:D2} pattern of event_getRouletteStageData,
    /// since formatting 8 with it gives "EventType08".
    /// </summary>
    public const string event08_execEvent = "EventType08/execEvent";
    public const string event08_resultEvent = "EventType08/resultEvent";
    public const string event24_cancelMission = "EventVisit/cancelMission";
    public const string event24_setVisitMission = "EventVisit/setVisitMission";
    public const string event25_bingoStatus = "EventFeature/getBingoStatus";
    public const string event25_bingoData = "EventFeature/getBingoData";
    public const string event25_selectBingo = "EventFeature/selectBingoCard";
    public const string event25_resetBingo = "EventFeature/resetBingoCard";
    public const string event25_createBingo = "EventFeature/createBingoCard";
    public const string event26_cancelBoss = "EventHunt/cancelEnemy";

    public const string dailyMission_top = "DailyMission/top";
    public const string dailyMission_getDailyMissionDetail = "DailyMission/getDailyMissionDetail";
    public const string dailyMission_getRoulette = "DailyMission/getRoulette";
    public const string dailyMission_stopStageRoulette = "DailyMission/stopRoulette";
    public const string dailyMission_resultDailyMission = "DailyMission/resultDailyMission";
    public const string dailyMission_execDailyMission = "DailyMission/execDailyMission";

    /// <summary>
    /// A composite format string for string.Format that pads the event number to two digits. 8
    /// gives "EventType08/getRouletteStageData" and 25 gives "EventType25/getRouletteStageData". It
    /// must be formatted before use, and a number of 100 or more yields three digits.
    /// </summary>
    public const string event_getRouletteStageData = "EventType{0:D2}/getRouletteStageData";

    public const string game_execGame		= "game/execGame";
    public const string game_resultGame		= "game/resultGame";
    public const string game_continue		= "player/payContinueMedal";

    public const string getRecentEvent      = "event/getRecentEvent";
    public const string getEventData      	= "event/getEventData";

    public const string cha_getChallenge    = "challenge/getChallengeByStageId";
    public const string chr_getCharaOne     = "chara/getCharaOne";
    public const string chr_powChara        = "chara/composeCharaBulk";
    public const string chr_evolvChara      = "chara/evolvChara";
    public const string chr_evolutionChara  = "chara/evolutionChara";

    public const string bnd_getBandList     = "band/getUserBandList";
    public const string bnd_creBandOne      = "band/checkBandOne";
    public const string bnd_evolvBand       = "band/evolutionBand";
    public const string bnd_getEvolvBand    = "board/getBandEvolData";

    public const string crd_getCardList     = "Bromide/getCardDataAll";
    public const string crd_getCardMastAll  = "card/getCardMstAll";
    public const string crd_CardEnchant     = "Bromide/execMergeCard";
    public const string crd_CardEnchantToken= "cache/setCardMergeToken";
    public const string crd_CardGetGrowth   = "card/getCardExpList";
    public const string crd_getCardNum      = "card/getCardNum";
    public const string crd_RockCardList    = "card/rockCardList";
    public const string crd_UnrockCardList  = "card/unrockCardList";
    public const string crd_CardSell        = "Bromide/execSellCard";

    public const string card_getCardMstOne  = "Card/getCardMstOne";
    public const string limitbreak_getLimitBreakList = "Bromide/getLimitbreakList";

    /// <summary>
    /// Unlike the other cache/ entries, this one is written with a capital C, and the string is
    /// kept exactly as written.
    /// </summary>
    public const string cache_setCardLimitbreakToken = "Cache/setCardLimitbreakToken";
    public const string limitbreak_execLimitbreak = "Bromide/execLimitbreak";

    public const string limitover_getLimitOverList = "Bromide/getOverLimitList";
    public const string limitover_execLimitover = "Bromide/execOverLimit";

    public const string recycle_getCardDataAll = "RecycleGacha/getCardDataAll";
    public const string recycle_execRecycleCard = "RecycleGacha/execRecycleCard";

    public const string deck_getDeck        = "CardDeck/getDeckList";
    public const string deck_updDeck        = "CardDeck/updateDeck";
    public const string deck_updMainDeck    = "user/updateMainDeckNum";
    public const string deck_updSupportDeck = "CardDeck/updateSupportDeck";
    public const string deck_getSupportDeck = "CardDeck/getSupportDeck";

    public const string msc_getShopData     = "music/getShopData";
    public const string msc_chkShopIncentive= "music/receiveShopIncentive";

    public const string gch_getGachaDat     = "gacha/getGachaMstAll";
    public const string gch_exGacha         = "gacha/execGacha";
    public const string gch_setGachaToken   = "cache/setGachaToken";
    public const string cache_setRecycleToken = "cache/setRecycleToken";

    public const string gacha_getGachaListGroupByGachaCategory = "Gacha/getGachaListGroupByGachaCategory";
    public const string gacha_getGachaDropList = "gacha/getGachaDropList";
    public const string gacha_getNewGachaDropList = "gacha/getNewGachaDropList";
    public const string gacha_getGachaData = "gacha/getGachaData";

    public const string itm_getShopData    = "item/getShopItems";
    public const string itm_getItemList     = "item/getItem";
    public const string itm_buyItem         = "item/buyItem";
    public const string itm_buyShopItem     = "item/buyShopItem";
    public const string itm_sellItem        = "item/sellItem";

    public const string arc_getCharaList    = "archive/getCharaArchive";
    public const string arc_getItemList     = "archive/getItemArchive";
    public const string arc_getMusicList    = "archive/getMusicArchive";
    public const string arc_getCardList     = "archive/getCardArchive";

    public const string acv_getTrophy       = "achievement/getAchievementList";
    public const string acv_recvTrophy      = "achievement/receiveAchievementReward";
    public const string trophy_getTrophyList     = "trophy/getTrophyList";

    public const string qst_getQuest        = "quest/getQuest";
    public const string qst_getStageOne     = "quest/getStageOne";
    public const string qst_getRanking      = "quest/getStageRanking";
    public const string qst_getFriendRanking= "quest/getFriendRanking";

    public const string frd_getfriend       = "FriendFunction/getFriend";
    public const string frd_delFriendApplyList = "FriendFunction/delFriendApplyList";
    public const string frd_delNewFriendList = "FriendFunction/delNewFriendList";
    public const string frd_getFriendApplyList = "friend/getFriendApplyList";
    public const string frd_getNewFriendList = "friend/getNewFriendList";
    public const string frd_getInviteText = "friend/getInviteText";
    public const string frd_getFriendOne    = "FriendFunction/getFriendOne";
    public const string frd_approveFriend   = "FriendFunction/approveFriend";// 承認処理
    public const string frd_denyFriend      = "FriendFunction/denyFriend";// 拒否処理
    public const string frd_applyFriend     = "FriendFunction/applyFriend";
    public const string frd_deleteFriend    = "FriendFunction/deleteFriend";
    public const string frd_inviteFriend    = "friend/createFriendByInviteCode";
    public const string frd_heartSendList   = "present/getStaminaCall";
    public const string frd_heartSendAct    = "user/countUpStaminaBulk";
    public const string frd_heartGetRequest = "present/sendStaminaCall";
    public const string frd_createPresent   = "FriendMail/sendMessage";

    public const string frd_countUp         = "user/expandFriendMax";
    public const string frd_expandUp        = "user/expandStaminaMax";
    public const string usr_expandItemMax   = "user/expandItemboxMax";
    public const string usr_expandCardMax   = "player/expandCardBoxMax";

    public const string pre_getfriend       = "FriendMail/getMessageList";
    public const string pre_receivefriend   = "present/receivePresent";
    public const string pre_getsendMsg      = "present/getSendMessage";
    public const string pre_deletePresent   = "present/deletePresent";
    public const string pre_AlreadyReadedMail = "present/getAlreadyReadPresentIds";
    public const string pre_FriendReadedMail= "FriendMail/setAlreadyReadPresentId";
    public const string pre_getMailBatch    = "present/getBadge";
    public const string pre_getNotReceivedPresent = "present/getNotReceivedPresent";
    /// <summary>
    /// pre_getNotReceivedPresentNew differs from pre_getNotReceivedPresent only in its controller,
    /// presentBox/ against present/, and both constants exist side by side.
    /// </summary>
    public const string pre_getNotReceivedPresentNew = "presentBox/getNotReceivedPresent";
    public const string pre_receivePresentBundle = "presentBox/receivePresentBundle";
    public const string pre_getPresentToken = "cache/setPresentToken";

    public const string episode_getUserEpisodeAll = "Episode/getUserEpisodeAll";
    public const string episode_buyEpisode = "Episode/buyEpisode";
    public const string episode_getEpisodeAll = "Episode/getEpisodeAll";
    public const string episode_getUserEpisodeOne = "Episode/getUserEpisodeOne";
    public const string episode_receiveEpisodeGift = "Episode/receiveEpisodeGift";

    public const string fb_friUpdate        = "user/replaceFacebookFriends";
    public const string fb_idUpdate         = "user/updateFacebookId";

    public const string msc_getMusic        = "music/getMusic";
    public const string msc_getMusicMaxScore= "music/getMusicMaxScore";
    public const string music_getMusicMaxScoreNew = "music/getMusicMaxScoreNew";

    public const string bng_getBingoMstAll  = "bingo/getBingoMstAll";
    public const string bingo_getBingoMst   = "bingo/getBingoMst";
    public const string bng_getUserBingoDataAll   = "bingo/getUserBingoDataAll";
    public const string bng_getUserBingoDataOne   = "bingo/getUserBingoDataOne";
    public const string bng_checkBingoPiece = "bingo/checkBingoPiece";
    public const string bng_updatePieceStatus = "bingo/updatePieceStatus";
    public const string bng_getBingoGiftMaster = "bingo/getBingoGiftMaster";
    /// <summary>
    /// Although these two carry bingo-group names, they point at card/ methods, not bingo/ ones.
    /// </summary>
    public const string bng_getCardMaxLevelNum = "card/getCardMaxLevelNum";
    public const string bhg_getCardArchiveNum = "card/getCardArchiveNum";

    public const string tsr_setTeaserGachaBonus = "teaser/setTeaserGachaBonus";
    public const string tsr_setTeaserCommonBonus = "teaser/setTeaserCommonBonus";
    public const string tsr_setKaraokeBonus = "teaser/setKaraokeBonus";
    public const string tsr_setKaraokeKeyword = "teaser/setKaraokeKeyword";

    public const string inv_getCodeList = "invite/getCodeList";
    public const string inv_setCode = "invite/setCode";

    public const string lottery_lotterTop 	  = "lottery/lotterTop";
    public const string lottery_lotterReward  = "lottery/lotterReward";
    public const string lottery_lotterResult  = "lottery/lotterResult";

    public const string arc_new_getEventArchiveAll   = "Archive/getEventArchiveAll";
    public const string arc_new_getArchiveByBandId   = "Archive/getArchiveByBandId";
    public const string arc_new_getArchiveByEventId  = "Archive/getArchiveByEventId";

    public const string band_board_top   = "board/top";
    public const string band_board_normal_open   = "board/openPanelNormal";
    public const string band_board_medal_open    = "board/openPanelMedal";

    public const string accomplishment_getList = "Accomplishment/getAccomplishmentList";
    public const string accomplishment_receiveReward = "Accomplishment/receiveAccomplishmentReward";
    public const string accomplishment_receiveRewards = "Accomplishment/receiveAccomplishmentRewardBundle";
    public const string degree_getList = "GameDegree/getUserGameDegreeList";
    public const string degree_updateDegree = "GameDegree/updateUserGameDegree";
    public const string degree_removeDegree = "GameDegree/removeUserGameDegree";
    public const string factory_getFactoryItemList = "Factory/getFactoryItemList";
    public const string factory_execCreateItem = "Factory/execCreateItem";
    public const string factory_execCompItem = "Factory/execCompItem";
    public const string factory_getOpenFactory = "Factory/getOpenFactory";
}
