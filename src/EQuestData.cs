/*
 * Builds and queries a table of event quests keyed by quest ID from a parsed response dictionary,
 * and can keep only the quests of one area. SetEventQuestList fills the table, and GetQuestInfo,
 * GetQuestClearFlg and CheckKeyQuestClear read it. The table stays null until the first fill or
 * until ResetQuestList runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class EQuestData
{
	public EQuestData()
	{
	}

	public EQuestData(Dictionary<string, object> in_data, int in_areaId = 0)
	{
		SetEventQuestList(in_data, in_areaId);
	}

	public Dictionary<int, EQuestInfo> eventQuestList { get; private set; }

	/// <summary>
	/// Appends to any existing table rather than replacing it, so call ResetQuestList first to
	/// reload; a repeated event_quest_id makes Dictionary.Add throw.
	/// </summary>
	public void SetEventQuestList(Dictionary<string, object> in_eventQuestList, int in_areaId = 0)
	{
		if (eventQuestList == null) {
			eventQuestList = new Dictionary<int, EQuestInfo>();
		}

		foreach (KeyValuePair<string, object> data in in_eventQuestList) {
			// Entries whose value is not exactly a Dictionary<string, object> are skipped.
			if (data.Value.GetType() == typeof(Dictionary<string, object>)) {

				EQuestInfo info = new EQuestInfo((data.Value as Dictionary<string, object>));
				// An area ID of 0 keeps every quest; with 3, only quests whose event_area_id is 3
				// are added.
				if ((in_areaId != 0 && in_areaId == info.event_area_id) || in_areaId == 0) {
					eventQuestList.Add(info.event_quest_id, info);
				}
			}

		}
	}

	// 取得
	public EQuestInfo GetQuestInfo(int in_questId = 0)
	{
		// ID 0 returns the first quest in enumeration order; on an empty table it falls through to
		// a lookup of ID 0, which yields null.
		if (in_questId == 0 && eventQuestList != null) {
			foreach (var item in eventQuestList.Values) {
				return item;
			}
		}

		if (eventQuestList != null) {
			EQuestInfo returnData = new EQuestInfo();
			// TryGetValue sets the out value to null when the ID is missing, so an unknown ID
			// returns null.
			eventQuestList.TryGetValue(in_questId, out returnData);

			return returnData;
		}

		return null;
	}

	public void ResetQuestList()
	{
		eventQuestList = new Dictionary<int, EQuestInfo>();
	}

	// クエストクリア判定
	public bool GetQuestClearFlg(int in_questId)
	{
		if (eventQuestList != null) {
			EQuestInfo data = new EQuestInfo();
			eventQuestList.TryGetValue(in_questId, out data);
			if (data != null && data.status) {
				return true;
			}
		}

		return false;
	}

	// 褒美判定
	public bool CheckKeyQuestClear()
	{
		if (eventQuestList != null) {
			foreach (EQuestInfo data in eventQuestList.Values) {
				// Returns true as soon as any quest is both a key quest and cleared; an empty or
				// null table gives false.
				if (data.key_flg && data.status) {
					return true;
				}
			}

		}

		return false;
	}


	public const string VALUE_LABEL_SLASH = "/";
	public const string VALUE_LABEL_STILL = "あと ";
	public const string VALUE_LABEL_REWARD = "x ";


	public enum ClearTypeState : int
	{
		QUEST_CLEAR_TYPE_CLEAR 			= 0,	// ステージクリア
		QUEST_CLEAR_TYPE_SCORE 			= 1,	// スコア超え
		QUEST_CLEAR_TYPE_FULL_COMBO 	= 5,	// フルコンボ
		QUEST_CLEAR_TYPE_MASTER_COMBO 	= 6,	// マスターコンボ
		QUEST_CLEAR_TYPE_BOSS_DEFEAT 	= 7,	// ボス討伐
		QUEST_CLEAR_TYPE_BOSS_ALIVE 	= 8,	// ボス生存
		QUEST_CLEAR_TYPE_PERFECT		= 9,	// パーフェクト
		QUEST_CLEAR_TYPE_ITEM_GET		= 11,	// アイテム獲得
		QUEST_CLEAR_TYPE_BOSS_DEFEAT_ALIVE	= 12,	// ボス設定下回し撃破
		QUEST_CLEAR_TYPE_BOSS_DAMAGE		= 14,	// ボスダメージ管理
		QUEST_CLEAR_TYPE_QUEST_CLEAR		= 15,	// クエストクリア
	}
}
