using System;

/// <summary>
/// The switch of one deck beside the deck slider: lit for the deck shown; pushing it shows its deck.
/// </summary>
public class CreateDeckSwitch : common_Controller
{
	public UISprite switchSprite;
	public string enableSprite = "deck_switch_on";
	public string disableSprite = "deck_switch_off";

	int index;
	Action<int> callback;

	public int getIndex
	{
		get { return index; }
	}

	public void SetActive(int in_index, Action<int> in_callback)
	{
		index = in_index;
		callback = in_callback;
	}

	public void Enable()
	{
		switchSprite.spriteName = enableSprite;
	}

	public void Disable()
	{
		switchSprite.spriteName = disableSprite;
	}

	void OnPushSwitch()
	{
		callback(index);
	}
}
