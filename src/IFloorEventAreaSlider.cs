using UnityEngine;

/// <summary>
/// エリア選択ボタン
/// </summary>
public interface IFloorEventAreaSlider
{
	/// <summary>
	/// エリア選択
	/// </summary>
	/// <param name="in_eventAreaId">選択されたエリアのID</param>
	void OnAreaSelectButton(int in_eventAreaId);
}
