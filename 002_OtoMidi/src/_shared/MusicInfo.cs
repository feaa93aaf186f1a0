/// <summary>
/// A song: its band, title, jacket, sound file and note speed.
/// </summary>
public class MusicInfo
{
	public int id;
	public int band_id;
	public string title = string.Empty;
	public string jacket_name = string.Empty;
	public string mp3_name = string.Empty;
	public float version;
	public float base_speed = 1f;

	// ユーザーが遊べる楽曲か
	public bool user_flg;
}
