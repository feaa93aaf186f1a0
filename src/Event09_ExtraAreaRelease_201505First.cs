/*
 * Area-release effect for Event09's MODE_2015_05_FIRST mode, built on
 * Event06_ExtraAreaReleaseBase. It adds a voice clip array and two handlers: one plays the base's
 * effectBgm, and the other plays a voice clip chosen by index.
 */
using UnityEngine;

/// <summary>
/// アニメ☆オン！Part2予告開放演出コントローラークラス.
/// </summary>
public class Event09_ExtraAreaRelease_201505First : Event06_ExtraAreaReleaseBase
{

    public new const string PREFAB_NAME = "Event09_ExtraAreaRelease_201505First";

    /// <summary>
    /// 演出専用ボイス
    /// </summary>
    public AudioClip[] effectSeArrayEv09;

    /// <summary>
    /// 初期化.
    /// </summary>
    public override void SetActive(System.Action in_onEffectFinished, EventBannerInfo in_eventBannerInfo, int in_eventTypeMode)
    {
        base.SetActive(in_onEffectFinished, in_eventBannerInfo, in_eventTypeMode);
    }
        
    /// <summary>
    /// 演出開始ボイス再生.
    /// </summary>
    /// <param name="seIndex">配列での何番目のサウンドをPlayするか.</param>
    public void OnPlayStartBgm(int in_seIndex)
    {
        if (effectBgm != null)
        {
            // Plays only if effectBgm is assigned, passing false as playBGM's second argument.
            playBGM(effectBgm,false);
        }
    }
    
    /// <summary>
    /// 演出専用ボイス再生.
    /// </summary>
    /// <param name="seIndex">配列での何番目のサウンドをPlayするか.</param>
    public void OnPlaySeEvent09(int in_seIndex)
    {
        // An index at or past the array length plays nothing.
        if (effectSeArrayEv09 != null && in_seIndex < effectSeArrayEv09.Length)
        {
            playSE(effectSeArrayEv09[in_seIndex]);
        }
	}
 
}
