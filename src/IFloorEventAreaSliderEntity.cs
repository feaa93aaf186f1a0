using UnityEngine;

/// <summary>
/// エリア選択ボタンの特典つき(フォロワールームを除く)
/// </summary>
public interface IFloorEventAreaSliderEntity
{
	/// <summary>
	/// 特典演出を見終わった時
	/// </summary>
	void OnLookExtraEffectFinished(EventAreaInfo in_eventAreaInfo);
}
