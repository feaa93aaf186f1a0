/*
 * Shows the score items of a boss result through the base class, then the user rank animation.
 * isDisplayFinished turns true when the rank display calls back, or at once when the result is not
 * a ResultBossAppear.
 */
using UnityEngine;

/// <summary>
/// ボスアピール用ポイント表示共通ItemController
/// </summary>
public class ResultDispBossAppearPoint : ResultItemScoreItemsBase
{
	public ResultItemUserRank	userRank;

	public static readonly string PREFAB_NAME = "ResultItem_BossAppearPoint";
	
	private	ResultBossAppear resultBossAppear;
	
	public void SetActive (ResultInfo in_resultInfo)
	{
		resultBossAppear = in_resultInfo as ResultBossAppear;
		isDisplayFinished = false;

		if (resultBossAppear != null) {
			//獲得Item表示
			base.SetActive(resultBossAppear.scoreItems);

			//ユーザーランク表示
			userRank.SetActive("累計イベントポイント", OnDisplayUserRankFinished);
		} else {
			isDisplayFinished = true;
		}
	}
	
	/// <summary>
	/// userRank表示終了時に呼ばれる.
	/// </summary>
	private void OnDisplayUserRankFinished()
	{
		isDisplayFinished = true;
	}
}
