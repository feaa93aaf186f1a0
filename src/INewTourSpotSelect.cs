using UnityEngine;

/// <summary>
/// ライブスポット選択
/// </summary>
public interface INewTourSpotSelect
{
	/// <summary>
	/// スポットを選択したとき
	/// </summary>
	/// <param name="in_spotInfo">選択したスポット情報</param>
	/// <param name="in_zoomScale">ズーム時の拡大率</param>
	/// <param name="in_zoomPosition">ズーム時の位置</param>
	void OnSelectSpot(NewTourSpotInfo in_spotInfo, float in_zoomScale, Vector2 in_zoomPosition);
}
