/// <summary>
/// A difficulty shown as stars: as many lit stars as the difficulty, the rest unlit.
/// </summary>
public class DisplayStarGrid : common_Controller
{
	public UISprite[] stars = new UISprite[0];
	public string activeStarName = "hosi";
	public string unActiveStarName = "hosi_2";

	public void SetActive(int in_difficulty)
	{
		for (int i = 0; i < stars.Length; i++)
		{
			stars[i].spriteName = i < in_difficulty ? activeStarName : unActiveStarName;
		}
	}
}
