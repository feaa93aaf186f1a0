/*
 * Builds one studio card. SetActive stores the studio and callback, then fills in the labels, star
 * rows and background image. The image arrives asynchronously through setImageData, and
 * OnPushDecide fires the stored callback.
 */
using UnityEngine;


public class CreateStudioItem : common_Controller
{
	private const string FILE_PATH = "Images/BackGround/Studio/";

	private StudioInfo myStudio;
	private int myNum;

	public UILabel studioNameLabel;
	public UILabel baseSoulLabel;
	public UILabel playCountLabel;

	public UISprite[] diffucultStars;
	public UISprite[] effectRankStars;
	public UILabel needSoundollLabel;
	public Color[] studioColors;
	/// <summary>
	/// Only the initial value is set here; the label text comes from myStudio.needSoundoll.
	/// </summary>
	private int needSoundoll = 1;

private string starSpriteNameBase = "story_star";
	public UITexture studioTexture;

	private System.Action CallBack;


	void Update()
	{
		checkEnd();
	}


	public void SetActive(int studioNum, StudioInfo studio, System.Action callback)
	{
		myNum = studioNum;
		myStudio = studio;
		CallBack = callback;
		name += myStudio.id.ToString().PadLeft(4, '0');
		SetTexts();
		SetSprite();
		SetImage();
	}

	private void SetTexts()
	{
		studioNameLabel.text = myStudio.name;

		// Studio id 1 takes studioColors[0]. Ids outside the array's range leave the label color
		// unchanged.
		int studio_type = myStudio.id - 1;
		if (0 <= studio_type && studio_type < studioColors.Length) {
			needSoundollLabel.color = studioColors[studio_type];
		}

		baseSoulLabel.text = myStudio.stage_soul.ToString();
		playCountLabel.text = myStudio.playCount.ToString();
		needSoundollLabel.text = myStudio.needSoundoll.ToString();
	}

	private void SetSprite()
	{
		// Fills stars up to the rating. For example, stage_difficult 3 with five sprites gives
		// three "_on" and two "_blank". The effectRank row below works the same way.
		for (int i = 0; i < diffucultStars.Length; i++) {
			if (i < myStudio.stage_difficult) {
				diffucultStars[i].spriteName = starSpriteNameBase + "_on";
			} else {
				diffucultStars[i].spriteName = starSpriteNameBase + "_blank";
			}
		}
		for (int i = 0; i < effectRankStars.Length; i++) {
			if (i < myStudio.effectRank) {
				effectRankStars[i].spriteName = starSpriteNameBase + "_on";
			} else {
				effectRankStars[i].spriteName = starSpriteNameBase + "_blank";
			}
		}
	}

	private void SetImage()
	{
		getImageData(FILE_PATH, myStudio.imageName);
	}

	/// <summary>
	/// Receives the texture that getImageData loaded and puts it on the card.
	/// </summary>
	public override void setImageData(Texture2D img)
	{
		studioTexture.mainTexture = img;
	}

	public int GetMyIndex()
	{
		return myNum;
	}

	/// <summary>
	/// CallBack has no null check, so SetActive must have supplied it first.
	/// </summary>
	public void OnPushDecide()
	{
		CallBack();
	}
}
