/// <summary>
/// イベント経験値・レア素材獲得2倍イベント用の定数・処理系
/// </summary>
public static class Event24_Config
{
    /// <summary>
    /// トップボタン画像
    /// </summary>
    public const string TOP_BUTTON_IMG = "chara_visit_top_button.png";

    /// <summary>
    /// ランキングフレーム大
    /// </summary>
    public const string RANK_FRAME_LARGE_IMG = "chara_visit_rank_frame_large.png";

    /// <summary>
    /// ランキングフレーム小
    /// </summary>
    public const string RANK_FRAME_SMALL_IMG = "chara_visit_rank_frame_small.png";
}
