/// <summary>
/// String key constants for debug settings, gathered in one static class for shared lookup.
/// </summary>
public static class debugConfig {
    public const string Key_Lv       = "DEBUG_KEY_LV";
    public const string Key_Music_Id = "DEBUG_KEY_MUSIC_ID";
}
