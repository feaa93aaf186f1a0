/// <summary>
/// ビンゴのクリア条件確認に使用する情報、取ろうとする場面毎に違うので共通化できないのでインターフェイスにする。
/// </summary>
public interface IBingoUserState
{
    /// <summary>
    /// メモリー達成度の合計を取得する
    /// </summary>
    /// <param name="in_value">設定する値</param>
    void GetBromideLevelMaxCount(int in_value);

    /// <summary>
    /// メモリオールコンプリート数を取得する
    /// </summary>
    /// <param name="in_value">設定する値</param>
    void GetArchiveCollectedCount(int in_value);
}
