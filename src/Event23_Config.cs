/// <summary>
/// イベント23用の定数・処理系
/// </summary>
public static class Event23_Config
{
    /// <summary>
    /// トップボタン画像
    /// </summary>
    public const string ROOMCRUISE_TOP_BUTTON_IMG = "roomcruise_top_button.png";

    /// <summary>
    /// ランキングフレーム大
    /// </summary>
    public const string ROOMCRUISE_RANK_FRAME_LARGE_IMG = "roomcruise_rank_frame_large.png";

    /// <summary>
    /// ランキングフレーム小
    /// </summary>
    public const string ROOMCRUISE_RANK_FRAME_SMALL_IMG = "roomcruise_rank_frame_small.png";
}
