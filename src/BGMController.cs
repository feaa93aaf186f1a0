/// <summary>
/// The game's music as the screens change its volume (ObjectManager.GetBGM).
/// </summary>
public class BGMController
{
	/// <summary>
	/// 0 mutes the music, 1 is full volume.
	/// </summary>
	public void ChangeVolume(float in_volume)
	{
		common_Controller.SetBGMVolume(in_volume);
	}
}
