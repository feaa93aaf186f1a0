/** roulette stop */
public interface IRouletteStop
{
	void OnStopRoulette();
}; /* IRouletteStop */
