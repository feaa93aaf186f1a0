/// <summary>
/// The hearts' check a screen that spends them holds.
/// </summary>
public class CheckStaminaController : common_Controller
{
}
