/// <summary>
/// クリスマスのステージ選択ページ.
/// </summary>
public class Event06_StageSelect : Event04_StageSelect
{
	/// <summary>
	/// プレハブ名.
	/// </summary>
	public const string PREFAB_NAME	= "Event06_StageSelect";
}
