using UnityEngine;

/// <summary>
/// Facebook同期確認メッセージ返却用
/// </summary>
public struct FBData
{
    /// <summary>
    /// FacebookのユーザID
    /// </summary>
    public string facebookID;

    /// <summary>
    /// クリア報酬ダイアログを表示する時に使っていたobj
    /// </summary>
    public GameObject baseObj;
}
