using System;

/// <summary>
/// Sorts of charas for the chara lists: each returns a new sorted array, in_asc true from the
/// smallest, false from the largest; charas alike keep id order.
/// </summary>
public static class SortObjects
{
	public static CharaInfo[] sortChara_ID(CharaInfo[] in_charas, bool in_asc)
	{
		return Sort(in_charas, c => c.id, in_asc);
	}

	public static CharaInfo[] sortChara_Rare(CharaInfo[] in_charas, bool in_asc)
	{
		return Sort(in_charas, c => c.rare_id, in_asc);
	}

	public static CharaInfo[] sortChara_Level(CharaInfo[] in_charas, bool in_asc)
	{
		return Sort(in_charas, c => c.level, in_asc);
	}

	public static CharaInfo[] sortChara_ATK(CharaInfo[] in_charas, bool in_asc)
	{
		return Sort(in_charas, c => c.atk, in_asc);
	}

	public static CharaInfo[] sortChara_DEF(CharaInfo[] in_charas, bool in_asc)
	{
		return Sort(in_charas, c => c.def, in_asc);
	}

	public static CharaInfo[] sortChara_HP(CharaInfo[] in_charas, bool in_asc)
	{
		return Sort(in_charas, c => c.hp, in_asc);
	}

	static CharaInfo[] Sort(CharaInfo[] in_charas, Func<CharaInfo, int> in_key, bool in_asc)
	{
		CharaInfo[] sorted = (CharaInfo[])in_charas.Clone();
		Array.Sort(sorted, (a, b) =>
		{
			int result = in_asc ? in_key(a).CompareTo(in_key(b)) : in_key(b).CompareTo(in_key(a));
			return result != 0 ? result : a.id.CompareTo(b.id);
		});
		return sorted;
	}
}
