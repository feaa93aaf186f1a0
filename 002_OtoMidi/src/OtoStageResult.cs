/// <summary>
/// The result of a played stage, kept by OtoGameLauncher until the result screen reads it.
/// </summary>
public class OtoStageResult
{
}
