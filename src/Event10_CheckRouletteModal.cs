/// <summary>
/// Event10 roulette confirmation modal reusing Event09's behaviour under its own prefab name.
/// </summary>
public class Event10_CheckRouletteModal : Event09_CheckRouletteModal
{
    public new const string PREFAB_NAME = "Event10_CheckRouletteModal";
}
