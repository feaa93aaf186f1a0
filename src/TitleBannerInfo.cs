/// <summary>
/// A title banner: its image, the page it opens and its display period.
/// </summary>
public class TitleBannerInfo
{
	public int id;
	public string banner_url;
	public string banner_img_name;
	public string banner_start_date;
	public string banner_end_date;
}
