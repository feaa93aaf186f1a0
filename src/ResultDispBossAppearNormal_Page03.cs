/*
 * Boss entry page: when the result has a boss entry, it loads the boss image, shows the boss name,
 * plays an entry voice and starts the BossEntry animation, leaving the Done button to call the
 * sequencer's NextScene. Without a boss entry, it marks the sequencer finished and calls NextScene
 * at once.
 */
using UnityEngine;
using System.Collections;

public class ResultDispBossAppearNormal_Page03 : common_Controller
{
	////////////////
	//entryBossTelop
	////////////////
	public AudioClip[]	seBossEntry;		//SE

	public Animator bossEntryAnimator;
	public UITexture textureBossImage;
	public UILabel labelBossEntryText;

	public static readonly string PREFAB_NAME = "ResultItem_BossAppearNormal_Page03";

	private	bool				isGetBossImage;
	
	private	ResultBossAppearNormalSequencer	sceneSequencer;
	
	public void SetActive (ResultBossAppearNormalSequencer in_sceneSequencer)
	{
		sceneSequencer = in_sceneSequencer;
		
		if (sceneSequencer.resultBossAppear.isBossEntry) {
			StartCoroutine ("DisplayAnimation");
		} else {
			sceneSequencer.isDisplayFinished = true;
			sceneSequencer.NextScene ();
		}
	}
	
	/// <summary>
	/// 演出開始.
	/// </summary>
	private IEnumerator DisplayAnimation()
	{
		isGetBossImage = false;
		getImageData (sceneSequencer.resultBossAppear.bossInfo.getImageFolder(), sceneSequencer.resultBossAppear.bossInfo.getImageName()+".png", SelectStageData.version_id);
		while (!isGetBossImage) {
			yield return null;
		}

		labelBossEntryText.text = sceneSequencer.resultBossAppear.bossInfo.name;

		int voiceNum = (int)OptionData.voiceType;
		// An entry voice plays only if the user's voice type is inside the clip array and that
		// slot is filled.
		if(seBossEntry.Length > voiceNum && seBossEntry[voiceNum] != null) playSE(seBossEntry[voiceNum]);

		bossEntryAnimator.enabled = true;
		bossEntryAnimator.Play ("BossEntry");
	}

	/// <summary>
	/// 画像取得コールバック
	/// </summary>
	/// <param name="img">Image Data</param>
	public override void setImageData (Texture2D img)
	{
		textureBossImage.mainTexture = img;
		// MakePixelPerfect sizes the widget to the loaded texture.
		textureBossImage.MakePixelPerfect ();
		
		isGetBossImage = true;
	}

	/// <summary>
	/// DoneボタンCallback.
	/// </summary>
	private void OnDoneButton ()
	{
		sceneSequencer.NextScene ();
	}
}
