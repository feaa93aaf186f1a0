/// <summary>
/// A song of the music shop, with the keys used to find it in the device's music library.
/// </summary>
public class ShopMusicInfo
{
	public string key_title;
	public string key_artist;
	public string key_album;

	public int id;
	public int band_id;
	public string title = string.Empty;
	public string jacket_name = string.Empty;
	public string description = string.Empty;

	public string key_track_num;

	/// <summary>
	/// The purchase bonus of the song was received already.
	/// </summary>
	public bool buy_flg;
}
