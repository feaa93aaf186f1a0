/// <summary>
/// A file for DownloadController to get: its kind (an asset bundle), folder, name and version.
/// </summary>
public class DownloadItem
{
	public enum ITEM_TYPE
	{
		ASSETBUNDLE,
	}

	public string path;
	public string fileName;
	public float version;

	public DownloadItem(ITEM_TYPE in_type, string in_path, string in_fileName, float in_version)
	{
		path = in_path;
		fileName = in_fileName;
		version = in_version;
	}
}
