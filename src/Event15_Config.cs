using UnityEngine;


/// <summary>
/// イベント15用の定数・処理系
/// </summary>
public static class Event15_Config 
{
	/// <summary>
	/// 選択ステージ画面プレハブ(共用)
	/// </summary>
	public const string TOP_SELECT_STAGE_PREFAB 	= 		"Event15_TopSelectStage";					

	/// <summary>
	/// トップボタンプレハブ
	/// </summary>
	public const string OPEN_TOP_BUTTON_PREFAB  = 		"Event15_TopButton";

	/// <summary>
	/// 閉じるボタンプレハブ
	/// </summary>
	public const string CLOSE_TOP_BUTTON_PREFAB = 		"Event15_CloseButton";

	/// <summary>
	/// チュートリアル管理文字列
	/// </summary>
	public const string HIGHSCORE_TUTORIAL_ALREADY 	= 		"HIGHSCORE_TUTORIAL";

	/// <summary>
	/// ハイスコアイベントクエストボタンプレハブ
	/// </summary>
	public const string HIGHSCORE_QUEST_BUTTON = 			"Event15_QuestButton";

	/// <summary>
	/// チュートリアル1ページ目画像
	/// </summary>
	public const string HIGHSCORE_TUTORIAL_FIRST_IMG = 		"highscore_tutorial_01.png";

	/// <summary>
	/// チュートリアル2ページ目画像
	/// </summary>
	public const string HIGHSCORE_TUTORIAL_SECOND_IMG = 	"highscore_tutorial_02.png";

	/// <summary>
	/// トップボタン画像
	/// </summary>
	public const string HIGHSCORE_TOP_BUTTON_IMG = 			"highscore_top_button.png";

	/// <summary>
	/// 閉じるボタン画像
	/// </summary>
	public const string HIGHSCORE_CLOSE_BUTTON_IMG = 		"highscore_close_button.png";

	/// <summary>
	/// ランキングフレーム大
	/// </summary>
	public const string HIGHSCORE_RANK_FRAME_LARGE_IMG = 	"highscore_rank_frame_large.png";

	/// <summary>
	/// ランキングフレーム小
	/// </summary>
	public const string HIGHSCORE_RANK_FRAME_SMALL_IMG = 	"highscore_rank_frame_small.png";

	/// <summary>
	/// 選択画面ページ転送枠
	/// </summary>
	public const string HIGHSCORE_SELECT_TOP_FRAME_IMG = 	"highscore_select_page_frame.png";
}
