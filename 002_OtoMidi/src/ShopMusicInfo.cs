/// <summary>
/// A song of the music shop, with the keys used to find it in the device's music library.
/// </summary>
public class ShopMusicInfo
{
	public string key_title;
	public string key_artist;
	public string key_album;
}
