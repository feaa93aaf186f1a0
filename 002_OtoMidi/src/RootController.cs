/// <summary>
/// The root of a menu (band, cards, archive …): the screen controller that the menu's panels are put under.
/// </summary>
public class RootController : common_Controller
{
}
