/// <summary>
/// A music of the music master: title, jacket, sound file and its version, and its notes' base speed.
/// </summary>
public class MusicInfo
{
	public int id;
	public string title = string.Empty;
	public string jacket_name = string.Empty;
	public string mp3_name = string.Empty;
	public float version;
	public float base_speed = 1f;
}
