using UnityEngine;

public class archive_ButtonActions : MonoBehaviour {
    //表示対象のパーティクルのキャラ番号
    public int charNum;
    public int bandNum;
    /// <summary>
    /// 初期化処理
    /// </summary>
    void Start()
    {
    }

    /// <summary>
    /// 描画前処理
    /// </summary>
    void Update()
    {
    }


    /// <summary>
    /// 無効化処理
    /// </summary>
	/// <param name='i_chara'>
	/// キャラ情報
	/// </param>
    public void setActive(CharaInfo i_chara) {
    }
}
