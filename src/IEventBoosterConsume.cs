using UnityEngine;

/// <summary>
/// エリアショップのアイテム管理
/// </summary>
public interface IEventBoosterConsume
{
	/// <summary>
	/// 各々のアイテムが購入済みかどうか
	/// </summary>
	/// <returns>true:購入済み, false:まだ購入してない</returns>
	bool IsPurchase(EventBoosterShopInfo in_boosterShop);

	/// <summary>
	/// 選択状態を変更(外部から扱う)
	/// </summary>
	void OnChangeSelectState();
}
