/*
 * One song button in a list. SetActive stores the song, callback and highest difficulty, then
 * fills in the title, jacket sprite and star grid. Pushing the button hands the stored song back
 * through the callback.
 */
using UnityEngine;


public class CreateMusicButton : common_Controller
{
	private MusicInfo myMusic;

	private System.Action<MusicInfo> callbackSelectMusic;

	public UISprite myJacketSprite;
	public UILabel musicTitleLabel;

	private int maxTrack;
	public DisplayStarGrid starGrid;

	public GameObject newFlagObject;
	public GameObject clearFlagObject;


	void Update()
	{
		checkEnd();
	}


	public void SetActive(int musicIndex, UIAtlas atlas, MusicInfo music, int max_difficult, System.Action<MusicInfo> callback)
	{
		myMusic = music;
		myJacketSprite.atlas = atlas;
		maxTrack = max_difficult;

		callbackSelectMusic = callback;

		// Appends a four-digit, zero-padded index to the object name, so index 7 adds "0007" and
		// sibling buttons get distinct names.
		name += musicIndex.ToString().PadLeft(4, '0');

		SetMusicInformation();
	}

	private void SetMusicInformation()
	{
		musicTitleLabel.text = myMusic.title;
		myJacketSprite.spriteName = myMusic.jacket_name;
		SetDifficult(maxTrack);
	}

	/// <summary>
	/// The star grid shows the difficulty id that MusicGradeData gives for this track number and
	/// song. Nothing happens before SetActive has stored a song.
	/// </summary>
	public void SetDifficult(int trackNumber)
	{
		if (myMusic != null) {
			int difficultyID = MusicGradeData.GetDifficultyID(trackNumber, myMusic.id );
			if (starGrid != null) {
				starGrid.SetActive(difficultyID);
			}
		}
	}

	private void OnPushMusicButton()
	{
		if (callbackSelectMusic != null) {
			callbackSelectMusic(myMusic);
		}
	}
}
