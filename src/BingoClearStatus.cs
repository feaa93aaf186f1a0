/// <summary>
/// ビンゴ達成状況
/// </summary>
public enum BingoClearStatus
{
    /// <summary>
    /// 未達成
    /// </summary>
    Nonattainment,

    /// <summary>
    /// 新規達成
    /// </summary>
    NewAttainment,

    /// <summary>
    /// 達成済み
    /// </summary>
    Attainment,
}
