using System.Collections;
using UnityEngine;

/// <summary>
/// A roulette page of an event: its back picture is read (IsReady once it is shown), Play turns
/// the roulette (StartRoulette) and the stop button (OnStopButton) stops it (StopRoulette), which
/// tells the receiver; each page writes these for its own reels.
/// </summary>
public abstract class EventRoulettePage : common_Controller
{
	public const string TEXTURE_NAME_ROULETTE_BACK = "roulette_back";

	public UITexture textureBack;
	public GameObject objectStopButton;
	public AudioClip rouletteStartSe;
	public AudioClip rouletteBgm;

	protected RouletteTextData roulette;
	protected IRouletteStop eventReceiver;
	protected bool isPushButtonOnce;
	bool isReady;

	public void SetActive(RouletteTextData in_roulette, IRouletteStop in_eventReceiver)
	{
		roulette = in_roulette;
		eventReceiver = in_eventReceiver;
		isPushButtonOnce = false;
		isReady = false;
		objectStopButton.SetActive(false);
	}

	/// <summary>
	/// Reads the back picture roulette_back&lt;in_suffix&gt;.png of the event.
	/// </summary>
	public void CreateBackground(EventBannerInfo in_eventBannerInfo, string in_suffix)
	{
		getImageData(in_eventBannerInfo.GetFilePath(), TEXTURE_NAME_ROULETTE_BACK + in_suffix + ".png", in_eventBannerInfo.version_id);
	}

	public override void setImageData(Texture2D img)
	{
		textureBack.mainTexture = img;
		textureBack.MakePixelPerfect();
		isReady = true;
	}

	public bool IsReady()
	{
		return isReady;
	}

	public void Play()
	{
		StartCoroutine(StartRoulette());
	}

	protected abstract IEnumerator StartRoulette();

	protected abstract IEnumerator StopRoulette();

	protected abstract void OnStopButton();
}
