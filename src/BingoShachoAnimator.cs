using UnityEngine;

/// <summary>
/// The president beside the bingo sheet and his speech bubble.
/// </summary>
public class BingoShachoAnimator : common_Controller
{
	public UILabel labelFukidashi;

	public void SetShachoDefaultText()
	{
		labelFukidashi.text = "ミッションをクリアしてビンゴを目指そう！";
	}

	public void SetAllClearText()
	{
		labelFukidashi.text = "すべてのビンゴシートをコンプリートしました！";
	}

	/// <summary>
	/// Tells of a reward just got.
	/// </summary>
	public void StartFukidachiChange(string in_itemName)
	{
		labelFukidashi.text = in_itemName + "をゲット！";
	}
}
