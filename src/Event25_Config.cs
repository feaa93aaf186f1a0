using UnityEngine;


/// <summary>
/// イベント25用の定数・処理系
/// </summary>
public static class Event25_Config 
{
	/// <summary>
	/// トップボタンプレハブ
	/// </summary>
	public const string OPEN_TOP_BUTTON_PREFAB  = 		"Event25_TopButton";

	/// <summary>
	/// 閉じるボタンプレハブ
	/// </summary>
	public const string CLOSE_TOP_BUTTON_PREFAB = 		"Event25_CloseButton";

	/// <summary>
	/// バンドフェスイベントステージ選択
	/// </summary>
	public const string SELECT_STAGE_PREFAB 	= 		"Event25_SelectStage";					

	/// <summary>
	/// バンドフェスイベントエリア選択
	/// </summary>
	public const string SELECT_AREA_PREFAB 	    = 		"Event25_SelectSpot";					

	/// <summary>
	/// チュートリアル管理文字列
	/// </summary>
	public const string TUTORIAL_ALREADY 	= 		"BFEATURE_TUTORIAL";

	/// <summary>
	/// バンドフェスイベントクエストボタンプレハブ
	/// </summary>
	public const string  QUEST_BUTTON = 			"Event25_QuestButton";

	/// <summary>
	/// バンドフェスイベントゲット文字列プレハブ
	/// </summary>
	public const string  FONT_PREFAB = 			"Event25_GetMigMixObj";

	/// <summary>
	/// バンドフェスイベント結果画面プレハブ
	/// </summary>
	public const string RESULT_PREFAB        =		"ResultItem_BandFes";

	/// <summary>
	/// チュートリアル1ページ目画像
	/// </summary>
	public const string TUTORIAL_FIRST_IMG = 		"bandfes_tutorial_01.png";

	/// <summary>
	/// チュートリアル2ページ目画像
	/// </summary>
	public const string TUTORIAL_SECOND_IMG = 	    "bandfes_tutorial_02.png";

	/// <summary>
	/// チュートリアル3ページ目画像
	/// </summary>
	public const string TUTORIAL_THIRD_IMG = 	"bandfes_tutorial_03.png";

	/// <summary>
	/// トップボタン画像
	/// </summary>
	public const string TOP_BUTTON_IMG = 			"bandfes_top_button.png";

	/// <summary>
	/// 閉じるボタン画像
	/// </summary>
	public const string CLOSE_BUTTON_IMG = 		    "bandfes_close_button.png";

	/// <summary>
	/// ランキングフレーム大
	/// </summary>
	public const string RANK_FRAME_LARGE_IMG = 	    "bandfes_rank_frame_large.png";

	/// <summary>
	/// ランキングフレーム小
	/// </summary>
	public const string RANK_FRAME_SMALL_IMG = 	    "bandfes_rank_frame_small.png";

    /// <summary>
    /// バンド結成画面背景
    /// </summary>
	public const string SELECT_BAND_BACK_IMG = 	    "bandfes_select_back.png";
}
