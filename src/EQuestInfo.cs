/*
 * Holds one event quest's fields, its reward data and a derived cleared state. The dictionary
 * constructor fills the fields through Utility helpers with defaults of 0 or empty, and marks the
 * object as loaded through isGetQuestData. The parameterless constructor only resets every field.
 * The AppData overload of Init leaves the loaded flag unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

public class EQuestInfo
{
	public EQuestInfo()
	{
		Init();
	}

	public EQuestInfo (Dictionary<string, object> in_data)
	{
		Init(in_data);
	}

	// 達成クエストか
	public bool isClear{ 
		get {
			// Cleared once progress reaches the target: clear_value 10 with value 10 gives true,
			// and value 9 gives false; the setter ignores any assignment.
			return clear_value <= value;
		} 
		set {}
	}

	public bool isGetQuestData{ 
		get { 
			// True only after the dictionary overload of Init has run.
			return _isGetQuestData;
		}
	}

	#region 変数

	// イベントクエスト
	public int 			event_quest_id;			// イベントクエスト ID
	public int 			event_area_id;			// クエスト管理ID
	public string 		quest_name;				// クエスト名
	public string 		quest_description = string.Empty;		// 説明
	public int 			clear_type;			// クリア条件
	public int 			clear_id;			// クリアコードID
	public int 			clear_value;		// クリア値
	public int 			gift_group_id;		// プレゼントグループID
	public bool 		comp_target_flg;	// 達成目安
	public bool 		key_flg;			// 能力ロックキー
	/// <summary>
	/// The field initializer matters: the dictionary constructor calls SetGiftData on this instance
	/// without recreating it first.
	/// </summary>
	public RewardData	rewardData = new RewardData();			// 報酬
	public int 			value;				// 差分値
	public bool 		status;	// クリアステータス

	private bool 		_isGetQuestData = false;
	#endregion 変数 End


	#region 変数初期化

	private void Init()
	{

		// イベントクエスト
		event_quest_id		= 0;					// イベントクエスト ID
		event_area_id		= 0;					// クエスト管理ID
		quest_name			= string.Empty;			// クエスト名
		quest_description	= string.Empty;			// 説明
		clear_type			= 0;					// クリア条件
		clear_id			= 0;					// クリアコードID
		clear_value			= 0;					// クリア値
		gift_group_id		= 0;					// プレゼントグループID
		comp_target_flg		= false;				// 達成目安
		key_flg				= false;				// 能力ロックキー
		rewardData 			= new RewardData();		// 報酬
		value 				= 0;					// 差分値
		status 				= false;				// クリアステータス
	}

	private void Init(AppData in_data)
	{

		// イベントクエスト
		event_quest_id		= in_data.ContainsKey("event_quest_id")		? (int)in_data["event_quest_id"]		: event_quest_id;
		quest_name			= in_data.ContainsKey("quest_name")			? (string)in_data["quest_name"]			: quest_name;
		event_area_id		= in_data.ContainsKey("event_area_id")		? (int)in_data["event_area_id"]			: event_area_id;
		quest_description	= in_data.ContainsKey("quest_description")	? (string)in_data["quest_description"]	: quest_description;
		clear_type			= in_data.ContainsKey("clear_type")			? (int)in_data["clear_type"]			: clear_type;
		clear_id			= in_data.ContainsKey("clear_id")			? (int)in_data["clear_id"]				: clear_id;
		clear_value			= in_data.ContainsKey("clear_value")		? (int)in_data["clear_value"]			: clear_value;
		gift_group_id		= in_data.ContainsKey("gift_group_id")		? (int)in_data["gift_group_id"]			: gift_group_id;
		// Only the value 1 counts as true; 0, 2 or -1 all give false.
		comp_target_flg		= ((int)in_data["comp_target_flg"] == 1)	? true									: false;
		key_flg				= ((int)in_data["key_flg"] == 1)			? true									: false;
		rewardData.SetGiftData(in_data, RewardInfo.GIFT_TYPE.quest_gift);
		value				= in_data.ContainsKey("value")				? (int)in_data["value"]					: value;
		status				= ((int)in_data["status"] == 1)				? true									: false;

	}

	private void Init(Dictionary<string, object> in_data)
	{

		// イベントクエスト
		event_quest_id		= Utility.changeIntItem(in_data, "event_quest_id",0);					// イベントクエスト ID
		quest_name			= Utility.changeStringItem(in_data, "quest_name", string.Empty);			// クエスト名
		event_area_id		= Utility.changeIntItem(in_data, "event_area_id",0);					// クエスト管理ID
		quest_description	= Utility.changeStringItem(in_data, "quest_description", string.Empty);			// 説明
		clear_type			= Utility.changeIntItem(in_data, "clear_type",0);					// クリア条件
		clear_id			= Utility.changeIntItem(in_data, "clear_id",0);					// クリアコードID
		clear_value			= Utility.changeIntItem(in_data, "clear_value",0);					// クリア値
		gift_group_id		= Utility.changeIntItem(in_data, "gift_group_id",0);					// プレゼントグループID
		// Flags default to 0 when the key is absent, so a missing key reads as false.
		comp_target_flg		= Utility.changeIntItem(in_data, "comp_target_flg",0) == 1	? true	: false;// 達成目安
		key_flg				= Utility.changeIntItem(in_data, "key_flg",0) == 1		? true		: false;// 能力ロックキー
		rewardData.SetGiftData(in_data, RewardInfo.GIFT_TYPE.quest_gift);
		value				= Utility.changeIntItem(in_data, "value",0);					// 差分値
		status				= Utility.changeIntItem(in_data, "status",0) == 1	? true	: false;// クリアステータス
		_isGetQuestData		= true;
	}

	#endregion 変数初期化 End



	public List<RewardInfo> GetRewardList()
	{
		// 必ず1種類のみ
		return rewardData.dicRewardList[RewardInfo.GIFT_TYPE.quest_gift.ToString()];
	}
}
