/*
 * Runs the non-boss result as a short page sequence. ResultDispBossAppearNormal holds the shared
 * ResultBossAppear and a scene index. Each NextScene call advances the index, builds the next page
 * prefab under this object and hands itself to that page, which later calls NextScene back.
 * StartFade animates the alpha of objectFade, and pages poll isFadeRunning so the page swap
 * happens behind it. Setting isDisplayFinished before calling NextScene ends the sequence early,
 * and the finish path waits half a second before invoking the caller's callback.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Abstract: NormalBossAppear SceneSequencer
/// </summary>
public abstract class ResultBossAppearNormalSequencer : common_Controller
{
	[HideInInspector]
	public	bool	isDisplayFinished;

	[HideInInspector]
	public	bool	isFadeRunning;

	public	enum SceneIndex : int
	{
		NONE	= 0,
		PAGE01,		//Page01 : get point boss
		PAGE02,		//Page02 : roulette music, boss
		FINISH,
	}

	public	GameObject		objectFade;

	public	ResultBossAppear	resultBossAppear;
	
	protected	int		currentSceneIndex;

	private	BoxCollider	boxCollider;
	
	/// <summary>
	/// Target alpha of the latest fade, read in OnFadeFinished to decide whether the fade object's
	/// collider is turned off.
	/// </summary>
	private float endFade; // フェード停止時の値を記憶
	
	/// <summary>
	/// 初期化.
	/// </summary>
	protected void Init ()
	{
		isFadeRunning = false;
		currentSceneIndex = (int)SceneIndex.NONE;
	}

	/// <summary>
	/// Scene移行
	/// </summary>
	public virtual void NextScene ()
	{
	}

	public void StartFade (float in_from, float in_to, float in_time)
	{
		TweenAlpha tweenAlpha = objectFade.GetComponent<TweenAlpha> ();
		if (tweenAlpha == null) {
			tweenAlpha = objectFade.AddComponent<TweenAlpha> ();
		}

		// The tween is disabled, reconfigured and Reset before being re-enabled, so a reused
		// component restarts from in_from instead of continuing an earlier run.
		tweenAlpha.enabled = false;
		tweenAlpha.method = UITweener.Method.Linear;
		tweenAlpha.style = UITweener.Style.Once;
		tweenAlpha.from = in_from;
		tweenAlpha.to = in_to;
		tweenAlpha.duration = in_time;
		tweenAlpha.Reset ();
		tweenAlpha.enabled = true;
		tweenAlpha.eventReceiver = this.gameObject;
		// NGUI calls this method by name on eventReceiver, so the private OnFadeFinished must keep
		// exactly this name.
		tweenAlpha.callWhenFinished = "OnFadeFinished";

		isFadeRunning = true;
		
		if (boxCollider == null) {
			boxCollider = objectFade.GetComponent<BoxCollider>();
		}
		
		boxCollider.enabled = true;
		
		endFade = in_to;
	}
	
	/// <summary>
	/// Fade終了.
	/// </summary>
	private void OnFadeFinished()
	{
		isFadeRunning = false;
		// The collider stays on after a fade to opaque, e.g. 0 to 1, and is turned off only when
		// the fade ends at or near transparent, e.g. 1 to 0.
		if(endFade <= 0.01f) boxCollider.enabled = false;
	}
}

/// <summary>
/// ボスアピールシーンのメインController
/// </summary>
public class ResultDispBossAppearNormal : ResultBossAppearNormalSequencer
{
	public static readonly string PREFAB_NAME = "ResultItem_BossAppearNormal";

	private	ResultDispBossAppearNormal_Page01	page1;

	private	ResultDispBossAppearNormal_Page02	page2;

	private	System.Action						onDisplayFinished;

	/// <summary>
	/// Sets the active.
	/// </summary>
	/// <param name="in_resultInfo">In_result info.</param>
	public void SetActive (ResultInfo in_resultInfo, System.Action in_onDisplayFinished)
	{
		resultBossAppear = in_resultInfo as ResultBossAppear;
		isDisplayFinished = false;

		onDisplayFinished = in_onDisplayFinished;

		Init ();

		if (resultBossAppear != null) {
			NextScene ();
		} else {
			DisplayFinished ();
		}
	}

	/// <summary>
	/// 次のシーンへ移行
	/// </summary>
	public override void NextScene ()
	{
		if (isDisplayFinished) {
			DisplayFinished ();

			return;
		}
		
		string	strFolder =  "Prefabs/6_ResultItems/EventResult/Halloween/";
		string	strFileNAme = string.Empty;
		GameObject	createObj;
		
		// Init resets the index to NONE (0), so successive calls give PAGE01 (1), then PAGE02 (2),
		// then FINISH (3); calls after that match no case and do nothing.
		switch (++currentSceneIndex) {
		case (int)SceneIndex.PAGE01:
			//Create: Page01_Prefab
			strFileNAme = ResultDispBossAppearNormal_Page01.PREFAB_NAME;
			createObj = InstantiateObjects (strFolder, strFileNAme, this.gameObject);
			page1 = createObj.GetComponent<ResultDispBossAppearNormal_Page01>();
			page1.SetActive(this);
			this.onMoveItem_Start(createObj);
			break;
		case (int)SceneIndex.PAGE02:
			//Delete: Page01_Prefab, Select Page02_Prefab
			Utility.DestroyObj(page1.gameObject);
			Resources.UnloadUnusedAssets();
			
			strFileNAme = ResultDispBossAppearNormal_Page02.PREFAB_NAME;
			GameObject createObj2 = InstantiateObjects (strFolder, strFileNAme, this.gameObject);
			page2 = createObj2.GetComponent<ResultDispBossAppearNormal_Page02>();
			page2.SetActive(this);
			break;
		case (int)SceneIndex.FINISH:
			DisplayFinished();
			break;
		}
	}

	/// <summary>
	/// Resultの表示終了処理
	/// </summary>
	private void DisplayFinished()
	{
		StartCoroutine ("WaitFinish");
	}

	/// <summary>
	/// 表示が終わったことを報告する.
	/// </summary>
	private IEnumerator WaitFinish()
	{
		yield return new WaitForSeconds (0.5f);
		
		isDisplayFinished = true;

		if (onDisplayFinished != null) {
			onDisplayFinished.Invoke();
		}
	}
}
