/// <summary>
/// Contract for implementers to report whether a BoosterShopInfo counts as purchased and to react
/// to selection-state changes.
/// </summary>
public interface IBoosterConsume {

    bool IsPurchase(BoosterShopInfo in_boosterShop);

    void OnChangeSelectState();
};
