/*
 * A row of the avatar shop list: an item on sale, framed while it is chosen.
 */
public class AvatarShopItemDataView : AvatarItemDataViewBase
{
}
