/// <summary>
/// A music of the music master: title, the band that plays it, its jacket, its sound file and that
/// file's version, its notes' base speed, and whether the user has it.
/// </summary>
public class MusicInfo
{
	public int id;
	public string title = string.Empty;
	public int band_id;
	public string jacket_name = string.Empty;
	public string mp3_name = string.Empty;
	public float version;
	public float base_speed = 1f;
	public bool user_flg;
}
