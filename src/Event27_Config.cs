using UnityEngine;


/// <summary>
/// イベント27用の定数・処理系
/// </summary>
public static class Event27_Config 
{
    /// <summary>
    /// バンドフェスイベント結果画面プレハブ
    /// </summary>
    public const string RESULT_PREFAB        =		"ResultItem_BandFes";

	/// <summary>
	/// チュートリアル1ページ目画像
	/// </summary>
	public const string TUTORIAL_FIRST_IMG = 		"tutorial_01.png";

	/// <summary>
	/// チュートリアル2ページ目画像
	/// </summary>
	public const string TUTORIAL_SECOND_IMG = 	    "tutorial_02.png";

	/// <summary>
	/// チュートリアル3ページ目画像
	/// </summary>
	public const string TUTORIAL_THIRD_IMG = 	    "tutorial_03.png";

	/// <summary>
	/// トップボタン画像
	/// </summary>
	public const string TOP_BUTTON_IMG = 			"top_button.png";

	/// <summary>
	/// 閉じるボタン画像
	/// </summary>
	public const string CLOSE_BUTTON_IMG = 		    "close_button.png";

	/// <summary>
	/// ランキングフレーム大
	/// </summary>
	public const string RANK_FRAME_LARGE_IMG = 	    "rank_frame_large.png";

	/// <summary>
	/// ランキングフレーム小
	/// </summary>
	public const string RANK_FRAME_SMALL_IMG = 	    "rank_frame_small.png";

    /// <summary>
    /// バンド結成画面背景
    /// </summary>
	public const string SELECT_BAND_BACK_IMG = 	    "select_back.png";
}
