/*
 * Plays an extra-area release effect after loading five banner images one at a time. SetActive
 * starts with the title board. Each arriving texture is placed by setImageData, which then calls
 * GetImageStart for the next state: title board, character base, face 1, face 2, balloon.
 * imageLoadState records which request is outstanding, so only one load runs at a time. Once the
 * balloon is placed, the animator's PlayEffect trigger fires.
 */
using UnityEngine;

public class ExtraAreaReleaseCommon : Event06_ExtraAreaReleaseBase {

	public const string PREFAB_NAME			= "ExtraAreaRelease_Common";

	public const string CHARA_BASE_IMAGE		= "extra_character_base.png"		;
	public const string CHARA_FACE01_IMAGE		= "extra_character_face1.png"		;
	public const string CHARA_FACE02_IMAGE		= "extra_character_face2.png"		;
	public const string BALLOON_IMAGE			= "extra_balloon.png"				;
	public const string TITLE_BOARD_IMAGE		= "extra_title_board.png"			;


	/// <summary>
	/// The enum order is not the load order; setImageData fixes the sequence.
	/// </summary>
	protected enum ImageLoadState
	{
        NONE = 0,
		CHARA_BASE,
		CHARA_FACE01,
		CHARA_FACE02,
        TITLE_BOARD,
        BALLOON,
    }
	/// <summary>
	/// Written by GetImageStart before each request and read by setImageData to route the result.
	/// </summary>
	private ImageLoadState imageLoadState = ImageLoadState.NONE;


	public UITexture lblTitleBoard;
	public UITexture lblBalloon;

	public UITexture lblCharaBase;
	public UITexture lblCharaFaceBefore;
	public UITexture lblCharaFaceAfter;


	public override void SetActive(System.Action in_onEffectFinished, EventBannerInfo in_eventBannerInfo, int in_eventTypeMode) {
		base.SetActive(in_onEffectFinished, in_eventBannerInfo, in_eventTypeMode);

		// The title board is loaded first, even though CHARA_BASE comes earlier in the enum.
		GetImageStart(ImageLoadState.TITLE_BOARD);
	}


	// 演出開始BGM
	public void OnPlayStartBgm()
	{
		// Nothing is played when no effect BGM is assigned.
		if(effectBgm != null) {
			playBGM(effectBgm, false);
		}
	}

	protected void GetImageStart(ImageLoadState in_state)
	{
		// Stored before the request, so the callback knows which slot the image fills; NONE
		// matches no case and requests nothing.
		imageLoadState = in_state;

        switch (imageLoadState)
		{
		case ImageLoadState.TITLE_BOARD:
			getImageData(eventBannerInfo.GetFilePath(), TITLE_BOARD_IMAGE, eventBannerInfo.version_id);
			break;
		case ImageLoadState.CHARA_BASE:
			getImageData(eventBannerInfo.GetFilePath(), CHARA_BASE_IMAGE, eventBannerInfo.version_id);
			break;
		case ImageLoadState.CHARA_FACE01:
			getImageData(eventBannerInfo.GetFilePath(), CHARA_FACE01_IMAGE, eventBannerInfo.version_id);
			break;
		case ImageLoadState.CHARA_FACE02:
			getImageData(eventBannerInfo.GetFilePath(), CHARA_FACE02_IMAGE, eventBannerInfo.version_id);
			break;
		case ImageLoadState.BALLOON:
			getImageData(eventBannerInfo.GetFilePath(), BALLOON_IMAGE, eventBannerInfo.version_id);
			break;
		}
	}

	/// <summary>
	/// Raises the top bg image event.
	/// 背景に乗せるTOP画像を取得
	/// </summary>
	public override void setImageData(Texture2D img){
		switch(imageLoadState)
		{
		case ImageLoadState.TITLE_BOARD:
			lblTitleBoard.mainTexture = img;
			lblTitleBoard.MakePixelPerfect();

			GetImageStart(ImageLoadState.CHARA_BASE);
			break;

		case ImageLoadState.CHARA_BASE:
			lblCharaBase.mainTexture = img;
			lblCharaBase.MakePixelPerfect();

			GetImageStart(ImageLoadState.CHARA_FACE01);
			break;

		case ImageLoadState.CHARA_FACE01:
			lblCharaFaceBefore.mainTexture = img;
			lblCharaFaceBefore.MakePixelPerfect();

			GetImageStart(ImageLoadState.CHARA_FACE02);
			break;

		case ImageLoadState.CHARA_FACE02:
			lblCharaFaceAfter.mainTexture = img;
			lblCharaFaceAfter.MakePixelPerfect();

			GetImageStart(ImageLoadState.BALLOON);
			break;

		case ImageLoadState.BALLOON:
			lblBalloon.mainTexture = img;
			lblBalloon.MakePixelPerfect();

			// The effect starts only after all five textures are in place.
			animator.SetTrigger ("PlayEffect");
			break;
		}
	}
}
