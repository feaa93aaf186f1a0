using UnityEngine;

/// <summary>
/// エリア選択ボタン
/// </summary>
public interface IEvent07_AreaButton
{
	/// <summary>
	/// エリアボタンの大きさを取得させたい場合
	/// </summary>
	/// <param name="in_size">エリアボタンの大きさ</param>
	void OnCreatedAreaButton(Vector2 in_size);

	/// <summary>
	/// エリア選択
	/// </summary>
	/// <param name="in_eventAreaInfo">選択されたエリア情報</param>
	void OnSelectArea(EventAreaInfo in_eventAreaInfo);
}
