/*
 * The main menu: panels, header and footer, and the modal windows open over them.
 */
public class scene_Controller : common_Controller
{
	/// <summary>
	/// Modal windows open now; screens open no other pop-up while it is above 0.
	/// </summary>
	public int modalCount;
}
