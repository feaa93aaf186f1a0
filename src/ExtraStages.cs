/*
 * Holds two integer stage type codes and one static dictionary of ExtraStageInfo keyed by int,
 * which stays null until assigned.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// エクストラ楽曲
/// </summary>
public static class ExtraStages
{
	/// <summary>
	/// レアアイテム獲得
	/// </summary>
	public const int TYPE_RARE_ITEM         = 1;

	/// <summary>
	/// ソウルドール獲得
	/// </summary>
	public const int TYPE_SOUNDOLL          = 2;

	public static Dictionary<int, ExtraStageInfo> ex_gift_stage;
}
