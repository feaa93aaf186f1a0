/// <summary>
/// A music: title, the band that plays it, its jacket, its sound file and that file's version, and
/// whether the user has it.
/// </summary>
public class MusicInfo
{
	public int id;
	public string title = string.Empty;
	public int band_id;
	public string jacket_name = string.Empty;
	public string mp3_name = string.Empty;
	public float version;
	public bool user_flg;
}
