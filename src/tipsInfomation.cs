/// <summary>
/// Static holder for a shared TipsInfo array, which stays null until some code assigns it.
/// </summary>
public static class tipsInfomation {
    public static TipsInfo[] tipsList;
}
