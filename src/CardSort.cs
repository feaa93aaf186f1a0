using System.Collections.Generic;

/// <summary>
/// Card list sorting: each sort's name (kept as the last sort), and the comparison of two cards by
/// a row of sort settings, the first that tells them apart deciding. A setting's order true keeps
/// the sort's own order (newest, rarest, strongest or deck-used first), false turns it round.
/// </summary>
public static class CardSort
{
	public static Dictionary<CARD_SORT_TYPE, string> sortNameDic = new Dictionary<CARD_SORT_TYPE, string>()
	{
		{ CARD_SORT_TYPE.NEW, "新しい順" },
		{ CARD_SORT_TYPE.ID, "ID順" },
		{ CARD_SORT_TYPE.RARE, "レア度順" },
		{ CARD_SORT_TYPE.LEVEL, "レベル順" },
		{ CARD_SORT_TYPE.SOUL_RED, "赤ソウル順" },
		{ CARD_SORT_TYPE.SOUL_BLUE, "青ソウル順" },
		{ CARD_SORT_TYPE.SOUL_GREEN, "緑ソウル順" },
		{ CARD_SORT_TYPE.SOUL_YELLOW, "黄ソウル順" },
		{ CARD_SORT_TYPE.SOUL_PURPLE, "紫ソウル順" },
		{ CARD_SORT_TYPE.SOUL, "ソウル順" },
		{ CARD_SORT_TYPE.ATTRIBUTE, "属性順" },
		{ CARD_SORT_TYPE.DECK_USED, "編成中順" },
		{ CARD_SORT_TYPE.FILTER, "絞り込み" },
		{ CARD_SORT_TYPE.SOUL_RED_PARAMETER, "赤ソウル値順" },
		{ CARD_SORT_TYPE.SOUL_BLUE_PARAMETER, "青ソウル値順" },
		{ CARD_SORT_TYPE.SOUL_GREEN_PARAMETER, "緑ソウル値順" },
		{ CARD_SORT_TYPE.SOUL_YELLOW_PARAMETER, "黄ソウル値順" },
		{ CARD_SORT_TYPE.SOUL_PURPLE_PARAMETER, "紫ソウル値順" },
		{ CARD_SORT_TYPE.BAND, "バンド順" },
	};

	/// <summary>
	/// The filter types of each filter group: soul colours, skill kinds (passive, active) and skill effects.
	/// </summary>
	public static List<int> filterSoulTypeList = new List<int>() { (int)CARD_FILTER_TYPE.SOUL_RED, (int)CARD_FILTER_TYPE.SOUL_BLUE, (int)CARD_FILTER_TYPE.SOUL_GREEN, (int)CARD_FILTER_TYPE.SOUL_YELLOW, (int)CARD_FILTER_TYPE.SOUL_PURPLE };
	public static List<int> filterSkillTypeList = new List<int>() { (int)CARD_FILTER_TYPE.SKILL_PASSIVE, (int)CARD_FILTER_TYPE.SKILL_ACTIVE };
	public static List<int> filterSkillCategoryList = new List<int>() { (int)CARD_FILTER_TYPE.SKILL_SOUL_UP, (int)CARD_FILTER_TYPE.SKILL_SCORE_UP, (int)CARD_FILTER_TYPE.SKILL_BOSS, (int)CARD_FILTER_TYPE.SKILL_OTHER };

	public class SortSetting
	{
		public CARD_SORT_TYPE sortType;
		public bool order;

		public SortSetting(CARD_SORT_TYPE in_sortType, bool in_order)
		{
			sortType = in_sortType;
			order = in_order;
		}
	}

	/// <summary>
	/// The sort of a sort name; NEW for a name it does not know.
	/// </summary>
	public static CARD_SORT_TYPE GetSortType(string in_name)
	{
		foreach (KeyValuePair<CARD_SORT_TYPE, string> sort in sortNameDic)
		{
			if (sort.Value == in_name) return sort.Key;
		}
		return CARD_SORT_TYPE.NEW;
	}

	/// <summary>
	/// Below 0 when a comes first, above 0 when b does; cards alike in every setting keep the order of their seq_id.
	/// </summary>
	public static int GetSortParam(SortSetting[] in_settings, CardListInfo a, CardListInfo b)
	{
		foreach (SortSetting setting in in_settings)
		{
			int result = GetRank(setting.sortType, a).CompareTo(GetRank(setting.sortType, b));
			if (result != 0) return setting.order ? result : -result;
		}
		return a.mycard.seq_id.CompareTo(b.mycard.seq_id);
	}

	// A card's place in a sort's own order: smaller comes first.
	static int GetRank(CARD_SORT_TYPE in_sortType, CardListInfo in_item)
	{
		CardInfo card = in_item.mycard;
		switch (in_sortType)
		{
			case CARD_SORT_TYPE.NEW: return -card.seq_id;
			case CARD_SORT_TYPE.ID: return card.card_id;
			case CARD_SORT_TYPE.RARE: return -card.rare;
			case CARD_SORT_TYPE.LEVEL: return -card.level;
			case CARD_SORT_TYPE.SOUL_RED:
			case CARD_SORT_TYPE.SOUL_BLUE:
			case CARD_SORT_TYPE.SOUL_GREEN:
			case CARD_SORT_TYPE.SOUL_YELLOW:
			case CARD_SORT_TYPE.SOUL_PURPLE:
				// The sort's colour first, then the other colours in turn.
				int first = in_sortType - CARD_SORT_TYPE.SOUL_RED + 1;
				return (card.attribute - first + 5) % 5;
			case CARD_SORT_TYPE.SOUL: return -card.activesSul(card.attribute);
			case CARD_SORT_TYPE.ATTRIBUTE: return card.attribute;
			case CARD_SORT_TYPE.DECK_USED: return in_item.deckUsed ? 0 : 1;
			case CARD_SORT_TYPE.FILTER: return card.isFilter ? 1 : 0;
			case CARD_SORT_TYPE.SOUL_RED_PARAMETER: return -card.red_soul;
			case CARD_SORT_TYPE.SOUL_BLUE_PARAMETER: return -card.blue_soul;
			case CARD_SORT_TYPE.SOUL_GREEN_PARAMETER: return -card.green_soul;
			case CARD_SORT_TYPE.SOUL_YELLOW_PARAMETER: return -card.yellow_soul;
			case CARD_SORT_TYPE.SOUL_PURPLE_PARAMETER: return -card.purple_soul;
			case CARD_SORT_TYPE.BAND: return card.band_id;
			default: return 0;
		}
	}
}
