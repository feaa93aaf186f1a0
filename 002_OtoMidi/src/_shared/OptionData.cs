/// <summary>
/// Settings the game keeps while it runs.
/// </summary>
public static class OptionData
{
	// 共通アセット(アトラス)のバージョン
	public static float i_version;
}
