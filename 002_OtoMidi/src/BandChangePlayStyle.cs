/// <summary>
/// The band's look: its members shown in the play style it has now.
/// </summary>
public class BandChangePlayStyle : common_Controller
{
	public quest_MakeCharaItems makeCharas;

	public void SetActive(BandInfo in_band)
	{
		makeCharas.setActive(in_band.id, in_band.playStyle, true);
	}
}
