/// <summary>
/// タッチイベント
/// </summary>
public interface INewTourAreaButton
{
	/// <summary>
	/// エリアボタンをタッチした時
	/// </summary>
	/// <param name="in_areaInfo">エリア情報</param>
	void OnSelectArea(NewTourAreaInfo in_areaInfo);
}
