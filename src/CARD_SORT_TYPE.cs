/// <summary>
/// カードソート種別
/// </summary>
public enum CARD_SORT_TYPE
{
    /// <summary>
    /// Values are explicit and run without gaps from 0 to 28 in declaration order. SOUL_* at 5 to 9
    /// and SOUL_*_PARAMETER at 18 to 22 are separate members, and a new member would take 29.
    /// </summary>
    NEW = 0,
    ID = 1,
    RARE = 2,
    LEVEL = 3,
    TENSION = 4,
    SOUL_RED = 5,
    SOUL_BLUE = 6,
    SOUL_GREEN = 7,
    SOUL_YELLOW = 8,
    SOUL_PURPLE = 9,
    SOUL = 10,
    ATTRIBUTE = 11,
    DECK_USED = 12,
    MARGE_EXP = 13,
    SELL_PRICE = 14,
    ENCHANT_RSC_ID = 15,
    SELL_RSC_ID = 16,
    FILTER = 17,
    SOUL_RED_PARAMETER = 18,
    SOUL_BLUE_PARAMETER = 19,
    SOUL_GREEN_PARAMETER = 20,
    SOUL_YELLOW_PARAMETER = 21,
    SOUL_PURPLE_PARAMETER = 22,
    LIMITOVER_COUNT = 23,
    LEVEL_MAX = 24,
    FAVORITE = 25,
    SKILL_RARE = 26,
    BAND = 27,
    SUPPORT = 28,
}
