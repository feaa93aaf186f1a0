/// <summary>
/// カードフィルター種別
/// </summary>
public enum CARD_FILTER_TYPE
{
    /// <summary>
    /// Values are explicit and not in numeric order: CLEAR is 10 though it is listed before 1 to 5,
    /// and the skill members use 51 and 52, 61 to 64, then 310 to 360 and 610 to 640 in steps of ten.
    /// </summary>
    NONE                = 0,

    CLEAR               = 10,

    SOUL_RED            = 1,
    SOUL_BLUE           = 2,
    SOUL_GREEN          = 3,
    SOUL_YELLOW         = 4,
    SOUL_PURPLE         = 5,

    SKILL_PASSIVE       = 51,
    SKILL_ACTIVE        = 52,
    SKILL_SOUL_UP = 61, SKILL_SCORE_UP = 62, SKILL_BOSS = 63, SKILL_OTHER = 64,

    SKILL_P_FEVER       = 310,
    SKILL_P_MISS_PASS   = 320,
    SKILL_P_SCORE_UP    = 330,
    SKILL_P_BOSS        = 340,
    SKILL_P_ADD_SOUL    = 350,
    SKILL_P_ADD_TENSION = 360,

    SKILL_A_JUDGE_EXTEND= 610,
    SKILL_A_BOSS_DAMAGE = 620,
    SKILL_A_SCORE_UP    = 630,
    SKILL_A_HEAL_TENSION= 640,
}
