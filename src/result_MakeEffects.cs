/*
 * Drives the result-screen sequence after a stage. DisplayResult builds the header, lights and
 * judge title, then Update ticks every wait_time seconds and moves syori_status on through score
 * counting, the optional full or master combo animation, the rank sprite and the optional
 * new-record banner. The sequence ends in SyoriEnd, which starts the result BGM and notifies the
 * result panel. Several states are left only through outside calls (DispHeadEnd, DisplayEND,
 * RankEnd, NewRecordEnd and the combo-end handlers), not by Update itself. Once btnStatus reaches
 * CONST_DISP_END, the info-swap and ranking buttons start responding.
 */
using UnityEngine;
using System;

public class result_MakeEffects : common_Controller {

    /// <summary>
    /// Update acts only on HEAD_END, SCORE_END, COMBO_END, NEW_REC and RANK_END. In START, SCORE,
    /// RANK and COMBO the sequence waits for an outside call or a tap.
    /// </summary>
    const int CONST_START = 1;
    const int CONST_DISP_HEAD_END = 2;
    const int CONST_DISP_SCORE = 3;
	const int CONST_DISP_SCORE_SKIP = 4;
	const int CONST_DISP_SCORE_END = 5;
    const int CONST_DISP_RANK = 6;
    const int CONST_DISP_RANK_END = 7;
    const int CONST_DISP_NEW_REC = 8;
    const int CONST_DISP_COMBO = 81;
    const int CONST_DISP_COMBO_END = 82;
    const int CONST_DISP_END = 9;

    /// <summary>
    /// Tick interval for Update. With 0.1 s, wait_combo of 13 holds the combo result for 14 ticks
    /// (12 down to -1), just over 1.4 s. wait_rank of 3 delays the new-record sound by 4 ticks,
    /// just over 0.4 s.
    /// </summary>
    float wait_time = 0.1f;
    int wait_rank = 3;
    int wait_combo = 13;

    /// <summary>
    /// disp_type records which lower info panel is on screen; the left and right buttons flip it.
    /// </summary>
    const int DISP_COMBO_INFO = 0;
    const int DISP_GET_ITEM = 1;

    public int disp_type;

    OtoStageResult result;

    StageInfoBase mystage;

	public int syori_status;
	
	public AudioClip start_Se_win;
	public AudioClip start_Se_lose;
	public AudioClip se_new_record;
    public AudioClip se_result_win;
    public AudioClip se_result_lose;
    public AudioClip bgm_result;

    public AudioSource se_Godrank;
    public AudioSource se_Srank;
    public AudioSource se_Arank;

    public GameObject MainInfo;
    public Vector2 pos_new_rec_normal;
    public Vector2 pos_new_rec_boss;

    public GameObject boss_info;
    public GameObject label_norma_boss;
    public UISprite boss_attr;

	public GameObject AnchorTop;
	public GameObject AnchorCenter;
	public GameObject AnchorBottom;  

    public GameObject win_lights;
    public GameObject boss_light;


    public GameObject normal_info;
    public GameObject label_norma_normal;
    
    public result_MakeComboBonusLabel label_Combo_Boss;
    public result_MakeComboBonusLabel label_Combo_Normal;

    /// <summary>
    /// Chosen in displayHeader as the boss or normal label. It must be set before fullComboEnd or
    /// masterComboEnd use it.
    /// </summary>
    result_MakeComboBonusLabel label_comboBonus;

    public result_MakeComboLabelEff effLabels_perfect;
    public result_MakeComboLabelEff effLabels_good;
    public result_MakeComboLabelEff effLabels_bad;
    public result_MakeComboLabelEff effLabels_miss;    
    
    public GameObject full_combo_obj;
    public GameObject master_combo_obj;
    
    public GameObject lbl_hiscore;
    public GameObject lbl_nowscore_normal;
    public GameObject lbl_nowscore_boss;

    public Transform item_root;
	
	public UILabel soundoll;

    /// <summary>
    /// Seconds since the last tick. Update resets it on every tick, and some transitions reset it
    /// too, so the next step waits a full interval.
    /// </summary>
    float keika_time;
	bool act_flg;	

    /// <summary>
    /// Set by setScores when a cleared stage beats the stored maximum, and read by RankEnd to
    /// decide whether the new-record banner appears.
    /// </summary>
    bool high_score_flg;
	
	// Use this for initialization
	void Start () {
    }
	
    /// <summary>
    /// Clearing act_flg stops all ticking in Update. Setting btnStatus unlocks the info-swap and
    /// ranking buttons.
    /// </summary>
    void SyoriEnd()
    {

        makeBGM_Object();

        act_flg = false;
		btnStatus = CONST_DISP_END;
		GameObject.Find("06_PanelResult").SendMessage("endResultEffects");

        Debug.Log("SyoriEnd");
    }

    void makeBGM_Object()
    {
        playBGM(bgm_result);       
    }
	
    /// <summary>
    /// Entry point of the sequence. mystage and result are read by every later step, so this must
    /// run first. The status starts at CONST_START, which Update ignores until DispHeadEnd moves it
    /// on.
    /// </summary>
    public void DisplayResult(StageInfoBase i_stg, OtoStageResult i_result)
    {

        mystage = i_stg;

        // 初期化
        disp_type = DISP_COMBO_INFO;

        if (i_result.StageCleared)
        {
            playSE(start_Se_win);
        }
        else
        {
            playSE(start_Se_lose);
        }
        syori_status = CONST_START;
        

		act_flg = true;
		// result has to be assigned before displayHeader, because displayHeader passes this field
		// to the main info panel.
		result = i_result;
		displayHeader(i_result);		
		
		keika_time = 0;
		
	}

    void displayHeader(OtoStageResult i_result)
    {
        int clear_score = mystage.clearPoint;
        int max_score = mystage.max_score;

        // 勝利判定
        if (i_result.StageCleared)
        {
            win_lights.SetActive(true);
        }
        else
        {
            win_lights.SetActive(false);
        }

        // UIの表示設定
        switch (mystage.stage_status)
        {
            // BOSS
            case 3:

                // stage_status 3 selects the boss layout; every other value takes the normal
                // layout.
                boss_info.SetActive(true);
                normal_info.SetActive(false);

                // The boss name comes from BossData.bossList, looked up by the stage's boss_id.
                label_norma_boss.GetComponent<UILabel>().text = BossData.bossList[mystage.boss_id].name;
                
                // 勝敗によってライトに差が出る
                if (i_result.StageCleared)
                {
                    boss_light.SetActive(false);
                }
                else
                {
                    boss_light.SetActive(true);
                }

                // コンボの表示設定
                label_comboBonus = label_Combo_Boss;

                // 外回りの設定
                if (i_result.StageCleared)
                {
                    setTitle_BOSS(true);
                }
                else
                {
                    setTitle_BOSS(false);
                }

                break;
                       
            default:
                boss_info.SetActive(false);
                normal_info.SetActive(true);

                label_norma_normal.GetComponent<UILabel>().text = mystage.clearPoint + "点以上を獲得";
                
                // コンボの表示設定
                label_comboBonus = label_Combo_Normal;
                

                // 外回りの設定
                if (i_result.StageCleared)
                {                    
                    setTitle_Normal(true);
                }
                else
                {
                    setTitle_Normal(false);
                }

                break;
        }

        // 左上の曲情報の表示
        MainInfo.GetComponent<result_MakeMainInfo>().setActive(SelectStageData.stage, result, SelectStageData.band_id);

        

    }

	/// <summary>
	/// Formats with thousands separators: 12345 becomes "12,345" and 0 becomes "0". A failed stage
	/// shows "-" whatever the value. Reads result, so it needs DisplayResult to have run.
	/// </summary>
	public void setSoundoll(int i_soundoll)
	{
		if(result.StageCleared)
		{
			soundoll.text = string.Format("{0:#,0}", i_soundoll);
		}
		else
		{
			soundoll.text = "-";
		}
	}
	
	
    /// <summary>
    /// Resetting keika_time makes score counting start one full interval after the header finishes.
    /// </summary>
    void DispHeadEnd()
    {
        syori_status = CONST_DISP_HEAD_END;
        keika_time = 0;
    }


	void Update ()
	{

		if(act_flg)
		{
            keika_time += Time.deltaTime;
            if (keika_time > wait_time)
            {
                keika_time = 0;
                switch (syori_status)
                {
                    case CONST_DISP_HEAD_END:
                        // Starts the count-up labels. The status then stays at SCORE until
                        // DisplayEND or a tap moves it to SCORE_END.
                        setScores(result);
                        syori_status = CONST_DISP_SCORE;
                        break;
                    case CONST_DISP_SCORE_END:

                        Debug.Log("CONST_DISP_SCORE_END");
                        // Without a perfect combo the rank shows next. With one, the full-combo
                        // icon plays and the sequence waits for fullComboEnd.
                        if (!result.IsPerfectCombo)
                        {
                            syori_status = CONST_DISP_RANK;
                            setRankSprite(result.Rank);
                            keika_time = 0;
                        }
                        else
                        {
                            syori_status = CONST_DISP_COMBO;
                            full_combo_obj.GetComponent<result_MakeComboIcon>().startEvent(fullComboEnd);
                        }
                        break;
                    case CONST_DISP_COMBO_END:

                        // Counts ticks down while the combo bonus label stays on screen, then
                        // moves on to the rank.
                        wait_combo--;

                        if (wait_combo < 0)
                        {
                            syori_status = CONST_DISP_RANK;
                            setRankSprite(result.Rank);
                        }
                        break;
                    case CONST_DISP_NEW_REC:

                        // The new-record sound plays after this countdown, and then the sequence
                        // can finish.
                        wait_rank--;

                        if (wait_rank < 0)
                        {
                            playSE(se_new_record);

                            syori_status = CONST_DISP_RANK_END;
                        }
                        break;
                    case CONST_DISP_RANK_END:

                        // RANK_END is reached from RankEnd without a high score, from
                        // NewRecordEnd, or after the new-record countdown.
                        SyoriEnd();
                        break;
                }
            }		

			
			// 主にBANNERをタッチしたとき
			if (syori_status == CONST_DISP_SCORE && Input.GetMouseButtonUp(0))
			{
                // The tap check runs every frame, not only on ticks. Releasing the primary button
                // during score counting snaps both counters to their final values and skips to
                // SCORE_END.
                Debug.Log("endScores");
				skipScores();
				syori_status = CONST_DISP_SCORE_END;
			}
		}
	}

    // 通常時の外回りの表示の設定
    void setTitle_Normal(bool i_clear)
    {
        // Hides the opposite judge child, shows the matching one and plays its animation. Any
        // exception, such as a missing child making FindChild return null, is caught and only
        // logged.
        try
        {
            if (i_clear)
            {
                normal_info.transform.FindChild("judge_failed").gameObject.SetActive(false);
                normal_info.transform.FindChild("judge_success").gameObject.SetActive(true);
                normal_info.transform.FindChild("judge_success/judge").GetComponent<Animation>().Play();
            }
            else
            {
                normal_info.transform.FindChild("judge_success").gameObject.SetActive(false);
                normal_info.transform.FindChild("judge_failed").gameObject.SetActive(true);
                normal_info.transform.FindChild("judge_failed/judge").GetComponent<Animation>().Play();
            }
        }
        catch
        {
            Messages.DebugLog("ERROR");
        }
    }

    // ボス時の外回りの表示の設定
    void setTitle_BOSS(bool i_clear)
    {
        // Same pattern as the normal title, but it switches between judge_win and judge_lose under
        // boss_info.
        try
        {
            if (i_clear)
            {
                boss_info.transform.FindChild("judge_lose").gameObject.SetActive(false);
                boss_info.transform.FindChild("judge_win").gameObject.SetActive(true);
                boss_info.transform.FindChild("judge_win/judge").GetComponent<Animation>().Play();
            }
            else
            {
                boss_info.transform.FindChild("judge_win").gameObject.SetActive(false);
                boss_info.transform.FindChild("judge_lose").gameObject.SetActive(true);
                boss_info.transform.FindChild("judge_lose/judge").GetComponent<Animation>().Play();
            }
        }
        catch
        {
            Messages.DebugLog("ERROR");
        }
    }

    void setScores(OtoStageResult i_result)
    {
        int max_score = mystage.max_score;

        Messages.DebugLog("=====" + i_result.NumGreatPerformance.ToString() + "=====");
        effLabels_perfect.setActive(i_result.NumGreatPerformance);
        effLabels_good.setActive(i_result.NumGoodPerformance);
        effLabels_bad.setActive(i_result.NumBadPerformance);
        effLabels_miss.setActive(i_result.NumMissed);

        // Reads the field result rather than i_result. The two are the same object when called
        // from Update.
        int bonusScore = result.BonusScore;

        // もともと出していたスコア（プレイナンバーも０になっている）
        switch (mystage.stage_status)
        {
            case 3:
                lbl_nowscore_boss.GetComponent<common_ActNumberAppear>().setActive(i_result.Score);
                break;

            default:
                lbl_nowscore_normal.GetComponent<common_ActNumberAppear>().setActive(i_result.Score);
                break;
        }

        
        Messages.DebugLog("===MAXCOMBO="+i_result.NumMaxCombo);

        // スコアを表示したタイミングで分かるスコアと比較するので、読み上げされるスコアは、表示されているスコア+ボーナス
        Messages.DebugLog(i_result.Score + "_" + bonusScore + ":" + max_score);
        // ハイスコア更新チェック
        if (i_result.Score + bonusScore > max_score && i_result.StageCleared)
        {
            Messages.DebugLog("========HIGHSCORE=========");
            high_score_flg = true;                
            lbl_hiscore.GetComponent<common_ActNumberAppear>().setActive(i_result.Score + bonusScore, gameObject);
            
            // Writes the new best back into the stage object given to DisplayResult.
            mystage.max_score = i_result.Score + bonusScore;
        }
        else
        {
                       
            lbl_hiscore.GetComponent<common_ActNumberAppear>().setActive(max_score, gameObject);
        }        
    }

    /// <summary>
    /// Jumps the current-score counter for the active layout and the high-score counter to their
    /// end values.
    /// </summary>
    void skipScores()
    {
        // もともと出していたスコア（プレイナンバーも０になっている）
        switch (mystage.stage_status)
        {
            case 3:
                lbl_nowscore_boss.GetComponent<common_ActNumberAppear>().skipDisplay();
                break;

            default:
                lbl_nowscore_normal.GetComponent<common_ActNumberAppear>().skipDisplay();
                break;
        }

                
        lbl_hiscore.GetComponent<common_ActNumberAppear>().skipDisplay();
    }
	   
	
    public void DisplayEND()
    {

        DispScoreEND();

    }

    void DispScoreEND()
    {
		syori_status = CONST_DISP_SCORE_END;
        keika_time = 0;
        // Stops music when score counting ends; the result BGM starts later in SyoriEnd.
        stopMusic();
	}

    // ランクの表示
    void setRankSprite(OtoStageResult.RANK i_rank)
	{
		if(result.StageCleared)
		{
			playSE(se_result_win);
		}
		else
		{
			playSE(se_result_lose);
		}
        
        // The rank prefab is instantiated under MainInfo first, so the switch below can find its
        // sprite at the path result/sprite.
        InstantiateObjects("Prefabs/6_ResultItems/", "result", MainInfo);

        // RANK
        switch (i_rank)
        {
            // Only GOD, S and A play a rank sound, each delayed 0.5 s. B to D are silent, and
            // NOT_EVALUATED_YET shows the no-score sprite.
            case OtoStageResult.RANK.NOT_EVALUATED_YET:
                MainInfo.transform.FindChild("result/sprite").GetComponent<UISprite>().spriteName = "rank_noscore";
                break;
            case OtoStageResult.RANK.GOD:
                MainInfo.transform.FindChild("result/sprite").GetComponent<UISprite>().spriteName = "result_rankGod";
                se_Godrank.audio.PlayDelayed(0.5f);
                break;
            case OtoStageResult.RANK.S:
                MainInfo.transform.FindChild("result/sprite").GetComponent<UISprite>().spriteName = "result_rankS";
                se_Srank.audio.PlayDelayed(0.5f);
                break;
            case OtoStageResult.RANK.A:
                MainInfo.transform.FindChild("result/sprite").GetComponent<UISprite>().spriteName = "result_rankA";
                se_Arank.audio.PlayDelayed(0.5f);
                break;
            case OtoStageResult.RANK.B:
                MainInfo.transform.FindChild("result/sprite").GetComponent<UISprite>().spriteName = "result_rankB";
                break;
            case OtoStageResult.RANK.C:
                MainInfo.transform.FindChild("result/sprite").GetComponent<UISprite>().spriteName = "result_rankC";
                break;
            case OtoStageResult.RANK.D:
                MainInfo.transform.FindChild("result/sprite").GetComponent<UISprite>().spriteName = "result_rankD";
                break;
            default:
                break;
        }
	}


    public void RankEnd()
    {
        Messages.DebugLog("RankEnd");

        // With a high score the banner is shown and the sequence waits in NEW_REC for the
        // countdown in Update. Otherwise it goes straight to the end state.
        if (high_score_flg)
        {
            Messages.DebugLog("RankEnd-HighScore");
			syori_status = CONST_DISP_NEW_REC;
			InstantiateObjects ("Prefabs/6_ResultItems/", "new_record", AnchorCenter);

            Vector3 newvec;
            // 新記録表示の位置設定
            switch (mystage.stage_status)
            {
                // BOSS                
                case 3:
                    Messages.DebugLog("REC_BOSS");
                    // Both layouts place the banner at z -50; only x and y differ, taken from the
                    // inspector vectors.
                    newvec = new Vector3(pos_new_rec_boss.x, pos_new_rec_boss.y, -50);
                    break;
                // 通常
                default:
                    Messages.DebugLog("REC_NORMAL");
                    newvec = new Vector3(pos_new_rec_normal.x, pos_new_rec_normal.y, -50);
                    break;
            }
			// The banner is found by its name new_record under AnchorCenter right after it is
			// instantiated.
			AnchorCenter.transform.FindChild("new_record").localPosition = newvec;
            
        }
        else
        {
            Messages.DebugLog("RankEnd");
            syori_status = CONST_DISP_RANK_END;
        }
    }

    public void NewRecordEnd()
    {
        Messages.DebugLog("NewRecordEnd");
        syori_status = CONST_DISP_RANK_END;
    }

    public void fullComboEnd()
    {
        Messages.DebugLog("fullCombo_end");
        // Zero good judgments leads on to the master combo animation. Otherwise the full-combo
        // bonus is shown and the combo countdown begins.
        if (result.NumGoodPerformance == 0)
        {
            master_combo_obj.GetComponent<result_MakeComboIcon>().startEvent(masterComboEnd);
        }
        else
        {
            label_comboBonus.setFullCombo(result.BonusScore);
            syori_status = CONST_DISP_COMBO_END;
        }
        
    }

    public void masterComboEnd()
    {
        Messages.DebugLog("masterCombo_end");
        label_comboBonus.setMasterCombo(result.BonusScore);
        syori_status = CONST_DISP_COMBO_END;
    }

    public void setGiftInfo(ItemInfo[] items)
    {
        // Builds one icon per item, then repositions the grid once. An empty array only
        // repositions.
        for (int i = 0; i < items.Length; i++)
        {
            makeItemIcon(items[i], i);
        }
        item_root.GetComponent<UIGrid>().Reposition();
    }

    void makeItemIcon(ItemInfo i_item, int i_num)
    {
        InstantiateObjects("Prefabs/6_ResultItems/", "ItemButton", item_root.gameObject); 
        GameObject newObject = item_root.FindChild("ItemButton").gameObject;

        newObject.GetComponent<common_MakeItemIcon>().kakutoku_flg = true;
        newObject.GetComponent<common_MakeItemIcon>().setActive(i_num,i_item);

        // Renaming matters because the next call finds its new button by the name "ItemButton".
        // Without this, that lookup could return an earlier icon.
        newObject.name = "ItemButton" + i_num;

    }

    public void onPushChangeInfo_L()
    {        
        // The buttons do nothing until SyoriEnd has set btnStatus, so the panels cannot slide
        // mid-sequence.
        if(btnStatus==CONST_DISP_END){
            if (disp_type == DISP_COMBO_INFO)
            {
                disp_type = DISP_GET_ITEM;
                // Slides the incoming panel in from the right while the current one leaves to x
                // -1000, then records the new panel in disp_type.
                move_fromL(AnchorBottom.transform.FindChild("DownInfo2"), transform.FindChild("DownInfo1"));
            }
            else
            {
                move_fromL(AnchorBottom.transform.FindChild("DownInfo1"), transform.FindChild("DownInfo2"));
                disp_type = DISP_COMBO_INFO;
            }
        }
    }

    public void onPushChangeInfo_R()
    {
        if (btnStatus == CONST_DISP_END)
        {
            if (disp_type == DISP_COMBO_INFO)
            {
                // Mirror of the left button: the incoming panel enters from x -1000 and the
                // current one leaves to x 1000.
                move_fromR(AnchorBottom.transform.FindChild("DownInfo2"), transform.FindChild("DownInfo1"));			    
			    disp_type = DISP_GET_ITEM;
            }
            else
            {
                move_fromR(AnchorBottom.transform.FindChild("DownInfo1"), transform.FindChild("DownInfo2"));
				disp_type = DISP_COMBO_INFO;
            }
        }
    }

    void move_fromL(Transform obj1, Transform obj2)
    {
        // The incoming panel takes the outgoing panel's y and z, so only x differs during the
        // slide to 0.
        obj1.localPosition = new Vector3(1000, obj2.localPosition.y, obj2.localPosition.z);
        obj1.GetComponent<common_MoveItem>().MoveTo_X(0);
        obj2.GetComponent<common_MoveItem>().MoveTo_X(-1000);        
    }

    void move_fromR(Transform obj1, Transform obj2)
    {
        obj1.localPosition = new Vector3(-1000, obj2.localPosition.y, obj2.localPosition.z);
        obj1.GetComponent<common_MoveItem>().MoveTo_X(0);
        obj2.GetComponent<common_MoveItem>().MoveTo_X(1000); 
    }

    void onPushNext()
    {        
        // The result screen's parent handles the move to the next screen.
        transform.parent.SendMessage("onPushNext");
    }
    

    public void onPushRanking()
    {
        // Ranking also requires the tutorial to be finished.
        if (btnStatus == CONST_DISP_END && gameConfig.endTutorialMode)
        {
            InstantiateObjects("Prefabs/1_QuestItems/", "RankingModal", ObjectManager.Instance.MainAnchor); 
        }
    }
    
}
