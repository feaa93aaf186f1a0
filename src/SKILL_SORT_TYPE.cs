/**
 * スキルのソートタイプ.
 */
public enum SKILL_SORT_TYPE
{
    NONE = 0,	// なし.

    SOUL_UP,	// 魂アップ
    SCORE_UP,	// スコアアップ

    BOSS,		// ボスアタック
    SUPPORT,	// サポート
};
