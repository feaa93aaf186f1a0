/// <summary>
/// Carries one shop item, with its equipped and usable flags, into a shop view.
/// </summary>
public class AvatarItemDataViewPack
{

    public AvatarEditItemShopDataBase shopItem;
    public bool is_equip;
    public bool is_enable;
}
