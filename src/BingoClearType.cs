/// <summary>
/// ビンゴクリア種別
/// </summary>
public enum BingoClearType
{
	/// <summary>
	/// バンド組み合わせ
	/// </summary>
	BAND_LEVEL,

	/// <summary>
	/// ミューモン進化
	/// </summary>
	MUMON_EVOLV,

	/// <summary>
	/// マスカレード所持数
	/// </summary>
	CARD_NUM,

	/// <summary>
	/// マスカレードレベル
	/// </summary>
	CARD_LEVEL,

	/// <summary>
	/// フリー (Free入る場合もこっち)
	/// </summary>
	FREE,

	/// <summary>
	/// ツアークリア状況 (全バンドのツアークリア状況のみContentValueを持つフォーマットの新しいやつ)
	/// </summary>
	TOUR_CLEAR,

	/// <summary>
	/// 指定楽曲のランクA獲得枚数
	/// </summary>
	RANK_A_COUNT,

	/// <summary>
	/// 指定楽曲の個別プレイ回数
	/// </summary>
	PLAY_COUNT,

	/// <summary>
	/// 指定エベントの参加人数
	/// </summary>
	EVENT_JOIN,
}
