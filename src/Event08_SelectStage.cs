/*
 * Builds the stage buttons for the area picked on the Event08 area page. It reads selectAreaInfo
 * from the owning Event08_PageController and creates one EventQuestButton for each stage that
 * passes CheckStageData. A stage reload is routed back to the controller as its EVENT_RELOAD page.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>.
/// アニメ☆オンイベントステージ選択画面クラス.
/// </summary>
public class Event08_SelectStage : ReleaseEventStageSelect
{
    public new const string PREFAB_NAME = "Event08_SelectStage";

    #region 初期化

    /// <summary>
    /// 初期化.
    /// </summary>
    public override void SetActive(PageSequencerBase in_sequencer)
    {
        base.SetActive(in_sequencer);
    }

    /// <summary>
    /// ステージボタンを生成
    /// </summary>
    protected override void CreateStageObjects()
    {
        EventAreaInfo _areaInfo = (sequencer as Event08_PageController).selectAreaInfo;
        DateTime _serverTime = DateTime.Now.Add(UserData.seaver_date_diff);
        // Counts only stages that are shown, so buttons get consecutive numbers. For example, if
        // the second of three stages is filtered out, the buttons get 0 and 1.
        int sortId = 0;

        foreach (KeyValuePair<int, ReleaseEventStageInfo> stageInfo in _areaInfo.eventStageList)
        {
            if (CheckStageData(stageInfo.Value))
            {
                GameObject insObject = InstantiateObjects("Prefabs/2_TourEventItem/ReleaseEvent/Items/", "EventQuestButton", parentStage);
                EventQuestButton button = insObject.GetComponent<EventQuestButton>();

                button.SetActive(this, eventInfo, sortId, jacketAtlas, eventType, stageInfo.Value, _areaInfo);
                sortId++;
            }
        }

        // ステージ表示の確認.
        CheckDispStageObjects();

    	// 並び順を反映.
		StartCoroutine(GridReposition());
    }
    #endregion

    /// <summary>
    /// ステージを再ロード
    /// </summary>
    protected override void OnStageReload()
    {
        sequencer.NextSequence((int)Event08_PageController.PageType.EVENT_RELOAD);
    }
}
