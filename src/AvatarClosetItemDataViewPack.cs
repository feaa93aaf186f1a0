/// <summary>
/// Carries one owned avatar item, with its equipped and usable flags, into a closet view.
/// </summary>
public class AvatarClosetItemDataViewPack {

    public UserAvatarItemData userItem;

    public bool is_equip;
    public bool is_enable;
}
