/*
 * Drives the training band-select screen: a wheel of band logos rolled by dragging, where the
 * front logo picks the band whose characters are shown. SetActive downloads each band's character
 * bundle, then the logo atlas, first waiting for any master re-fetch; setAssetsData then calls
 * ExecStart, which builds the wheel. Each Update turns drag input into angular speed, rotates and
 * damps the wheel, snaps it to a 30-degree slot, and applies the front band every third of a
 * second. At start the wheel spins by itself until the last played band is in front. Decide opens
 * a menu whose choices lead to training, enrollment or evolution.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class TrainingBandSelectRolling : common_Controller
{
    public Transform Anchor_Bottom;
    public BandHelp bandHelpPrefab;

    /// <summary>
    /// START lasts until the first logo reports it is set up. FIRST_BAND_SEL auto-spins the wheel
    /// toward the saved band. END hands control to dragging.
    /// </summary>
    public enum STATE
    {
        START = 0,
        FIRST_SET,
        FIRST_BAND_SEL,
        END,
    }
    public STATE state;

    /// <summary>
    /// Seconds between checks of which band is in front.
    /// </summary>
    const float CHECK_INTERVAL = 0.33f;
    const float CHECK_INTERVAL_FST = 0.5f;

    const string BANDSEL_PRFB_NAME = "111_BandSelBandInfo";

    int band_id;

    /// <summary>
    /// The band id the automatic spin stops on.
    /// </summary>
    int firstSetBandID = 1;

    /// <summary>
    /// Starts at 99 so the first frame refreshes every logo's alpha.
    /// </summary>
    int prevActiveBandNum = 99;

	/// <summary>
	/// The distance of each slot from the wheel centre.
	/// </summary>
	int radius = 300;

	public Transform RootLogoRoller;
	/// <summary>
	/// Slot anchors turn with RootLogoRoller. The logo cards in rotateLogoTrans share the same
	/// indices, and RotateObject copies each anchor's position onto its card.
	/// </summary>
	public Transform[] rotatePositionTrans;
	private Transform[] rotateLogoTrans;
	public Transform RootLogoObject;
    public Transform RootCharaObject;

    quest_MakeCharaItems makeCharaItems;
    GameObject bandInfo;

    public TrainingMenuSelectModal menuSelect;

	/// <summary>
	/// The wheel angle in degrees, kept between 0 and 360. Slot k rests in front at 30*k+180, so
	/// 180 puts slot 0 in front.
	/// </summary>
	float nowAngle = 180;

	/// <summary>
	/// nowRotating means free spin under addAngle; nowAdjustRotate means slow snapping to the
	/// nearest slot afterwards.
	/// </summary>
	bool nowRotating = false;
	bool nowAdjustRotate = false;

	/// <summary>
	/// The slot index, not the band index, of the card nearest the front.
	/// </summary>
	int activeBandNum;

	/// <summary>
	/// Drag gain. It is divided by deltaTime, so pixel movement per frame becomes speed per second.
	/// </summary>
	float addRateBase = 0.03f;

	int addRateSub = 10;

    public float AddAngleRateFirstMove = 400;
    float maxAddAngle = 1000;

	/// <summary>
	/// Current angular speed in degrees per second. RotateObject multiplies it by deltaTime.
	/// </summary>
	float addAngle = 0;

    /// <summary>
    /// Deceleration of free spin, in degrees per second squared.
    /// </summary>
    int dampingRate = 1000;

    public float stopAngle;

    /// <summary>
    /// Free spin ends once the absolute speed falls to this value or below.
    /// </summary>
    public float threshold;
    float checkTime;

    bool isActive;
    bool isApear;

    public float charaAngleMax = 15;
    float charaAngle = 0;

    public float add_coefficient_chara = 50;
    public int damping_coefficient_chara = 10;
    float charaAddAngle = 0;

    public AudioClip cyan_select;

    /// <summary>
    /// Only cards whose local z is below this value can become the front card.
    /// </summary>
    float posZforActiveCheck;

    Vector3 prevMousePos;

	scene_Controller sceneCon;

    UIAtlas logoAtlas;

    System.Action<BandInfo> callBackSelectBand;
    System.Action<BandInfo> callBackEvolution;
    System.Action<BandInfo> callBackPlayStyle;

    public void SetActive(System.Action<BandInfo> callbackSelect, System.Action<BandInfo> callbackEvolution, System.Action<BandInfo> callbackPlayStyle)
    {
        this.callBackSelectBand = callbackSelect;
        this.callBackEvolution = callbackEvolution;
        this.callBackPlayStyle = callbackPlayStyle;

        state = STATE.START;
        sceneCon = ObjectManager.Instance.sceneCon;

        makeCharaItems = RootCharaObject.GetComponent<quest_MakeCharaItems>();
        // The last played band id, defaulting to 1. ExecStart indexes bandList with it, so it must
        // exist there.
        band_id = PlayerPrefs.GetInt("LAST_PLAY_BAND", 1);

        List<DownloadItem> items = new List<DownloadItem>();

        // Queues one asset bundle per band; end_Download_BandAsset runs when the download menu
        // finishes.
        foreach (var bands in BandData.bandList)
        {
            BandInfo band = bands.Value;
            
            string path = "BundlesAndroid/BandCharas/";
            string fName = band.getAssetName();
            float version = band.version;

            DownloadItem i_item = new DownloadItem(DownloadItem.ITEM_TYPE.ASSETBUNDLE, path, fName, version);

            items.Add(i_item);
        }

        //データ取得の呼び出し
        GameObject i_ms_download = InstantiateObjects(
            "Prefabs/C_DownloadItems/",
            "DownloadMenu",
            ObjectManager.Instance.MainAnchor
       );

        i_ms_download.GetComponent<DownloadController>().SetActive(false, this.end_Download_BandAsset, items);
    }
    /// <summary>
    /// Runs after the appear animation. It re-lays the wheel once and clears isApear, so Update
    /// stops forcing RotateObject(0).
    /// </summary>
    protected override void EndApear()
    {
        if (isActive)
        {
            RotateObject(0);
        }

        isApear = false;
    }

	public void end_Download_BandAsset()
	{
		// If master data is being fetched again, the atlas load waits in a coroutine that is
		// started by name, so the string must match the method.
		if (CommonReGetMaster.isRunReGetMaster) {
			this.StartCoroutine ("WaitRegetMaster");
			return;
		}

        //パック済みバンドロゴの取得
        getAssetsData("BundlesAndroid/OtherItems/", "BandLogoAtlas.unity3d", OptionData.i_version);
	}

	private IEnumerator WaitRegetMaster() {
		while (CommonReGetMaster.isRunReGetMaster)
			yield return null;

		getAssetsData("BundlesAndroid/OtherItems/", "BandLogoAtlas.unity3d", OptionData.i_version);
	}

    /// <summary>
    /// The wheel is built only here, after the atlas has loaded, because every logo card needs it.
    /// The atlas material's shader is swapped before use.
    /// </summary>
    public override void setAssetsData(AssetBundle i_asset)
    {

        GameObject i_atlas = i_asset.Load("Icons_BandLogoAtlas") as GameObject;
        logoAtlas = i_atlas.GetComponent<UIAtlas>();

        var shader = Resources.Load("Shader/TransparentColored") as Shader;
        logoAtlas.spriteMaterial.shader = shader;

        ExecStart();
    }

    /// <summary>
    /// Order matters: slots and cards are created first, then the front card is found, then
    /// positions are laid out. isActive is set last, so Update's wheel logic starts only on a
    /// complete wheel.
    /// </summary>
    void ExecStart()
    {
        isApear = true;

		InitRotatePositions();
		GetSelectBandLogo();
		RotateObject(0);

        BandSelectRing();
        makeCharaItems.setActive(band_id, BandData.bandList[band_id].playStyle, true);

        if (bandInfo != null)
        {
            Destroy(bandInfo);
        }

        isActive = true;
    }

    void OnHelpButton()
    {
        if (!ObjectManager.Instance.sceneCon.modalApearing)
        {
            GameObject i_create =  InstantiateObjects(bandHelpPrefab.gameObject, this.transform);
            i_create.GetComponent<BandHelp>().SetActive();
        }
    }

    /// <summary>
    /// Plays the select sound, and the coroutine calls back after 15 seconds, so the sound repeats
    /// every 15 seconds for as long as this object runs.
    /// </summary>
    void BandSelectRing()
    {
        if(cyan_select != null)
            playSE(cyan_select);
        StartCoroutine(LoopSePlay());
    }

   IEnumerator LoopSePlay()
    {
        yield return new WaitForSeconds(15);
        BandSelectRing();
    }

	void InitRotatePositions()
	{
		rotateLogoTrans = new Transform[rotatePositionTrans.Length];
		for (int i = 0; i < rotatePositionTrans.Length; i++)
		{
			// Slot i is tilted by -30*i degrees about X and pushed radius units along its forward
			// axis, so 12 slots would cover a full turn.
			rotatePositionTrans [i].eulerAngles = new Vector3 (-i * 30, 0, 0);
			rotatePositionTrans [i].localPosition = Vector3.zero;
			rotatePositionTrans [i].localPosition += rotatePositionTrans [i].forward * radius;

			rotateLogoTrans[i] = InstantiateObjects(
				"Prefabs/2_BandItems/1_Training/",
				"BandLogoRolling",
				RootLogoObject.gameObject
			).transform;

            // Slots 0–7 get band indices 0–7. Later slots count back from the end of the list. For
            // example, with 12 slots and 20 bands, slot 8 gets 20-(12-8)=16 and slot 11 gets 19,
            // so the list wraps round the front.
            if (i < 8)
            {
                int bId = i;
                rotateLogoTrans[i].GetComponent<TrainingBandLogo>().SetActive(logoAtlas,i,bId, BandInfoSetEnd);
            }
            else
            {
                int bId = BandData.bandList.Count - (rotatePositionTrans.Length - i);
                rotateLogoTrans[i].GetComponent<TrainingBandLogo>().SetActive(logoAtlas, i, bId, BandInfoSetEnd);
            }
        }
	}

    /// <summary>
    /// Every card calls this after each redraw, but it acts only in START. The first card's setup
    /// shows the saved band and starts the automatic spin. A saved id of 5 or less quarters the
    /// spin speed, e.g. from 400 to 100 degrees per second.
    /// </summary>
    void BandInfoSetEnd()
    {

        if (state == STATE.START)
        {

            firstSetBandID = band_id;

            AppearActiveBand(firstSetBandID);

            if (firstSetBandID <= 5)
            {
                AddAngleRateFirstMove /= 4;
            }

            state = STATE.FIRST_BAND_SEL;
        }
    }

	void Update()
	{
        checkEnd();

        if (isApear)
        {
            RotateObject(0);
        }

		if (isActive)
        {
            // Records whether the wheel was spinning before input is read, so a spin that starts
            // this frame can be detected.
            bool nowWasRotate = nowRotating;

            UpdateRotatePower();
            if (nowRotating)
            {
                RotateBandIcons();
	        }
	        else if (nowAdjustRotate)
	        {
                AdjustStopBandIcons();
	        }

            RotateCharactors();

            if (!nowWasRotate && nowRotating)
            {
                // A new spin sets the timer to -0.17, so the next front check comes about 0.5
                // seconds later rather than 0.33.
                checkTime = -0.01f - 0.16f;
            }
            checkTime += Time.deltaTime;
            if (checkTime > CHECK_INTERVAL)
            {
                checkTime = 0;

                int bandnum = rotateLogoTrans[activeBandNum].GetComponent<TrainingBandLogo>().bandnum;
                
                // The band index is bounds-checked against bandIDs. The characters reload only
                // when the front band id changes.
                if (bandnum < BandData.bandIDs.Count)
                {
                    int set_band_id = BandData.bandIDs[bandnum];
                    if (set_band_id != band_id)
                    {
                        AppearActiveBand(set_band_id);
                    }

                    band_id = set_band_id;
                }

            }

            // Updated after rotation, so CheckBandInfoRenew refreshes alphas only on frames where
            // the front slot changed.
            prevActiveBandNum = activeBandNum;
        }
    }

    /// <summary>
    /// During FIRST_BAND_SEL the wheel spins by itself; in any other state, drag input sets the
    /// speed.
    /// </summary>
    void UpdateRotatePower()
    {
        if (state == STATE.FIRST_BAND_SEL)
        {
            CheckStartBandNum();
        }
        else
        {
            CheckMousePosition();
        }
    }

    /// <summary>
    /// Shows the band's characters, records the band id in SelectStageData and removes any band
    /// info panel.
    /// </summary>
    void AppearActiveBand(int set_band_id)
    {
        BandInfo band = BandData.bandList[set_band_id];

        makeCharaItems.setActive(
           set_band_id,
           band.playStyle, 
           true);

        SelectStageData.band_id = set_band_id;

        if (this.bandInfo != null)
        {
            UnityEngine.MonoBehaviour.Destroy(this.bandInfo);
        }
    }

    /// <summary>
    /// Forces the spin speed every frame until the front card's band id equals the target. Then the
    /// speed is zeroed, so RotateBandIcons hands over to snapping on the same frame, and the state
    /// becomes END.
    /// </summary>
    void CheckStartBandNum()
    {
        this.addAngle = AddAngleRateFirstMove;
        this.nowRotating = true;
        this.nowAdjustRotate = false;

        int set_band_id = BandData.bandIDs[rotateLogoTrans[activeBandNum].GetComponent<TrainingBandLogo>().bandnum];
        Messages.DebugLog("Sel:" + firstSetBandID + "/active_" + set_band_id);
        if (set_band_id == firstSetBandID)
        {
            this.addAngle = 0;
            this.state = STATE.END;
            Messages.DebugLog("===SET_END===");
        }
    }

	void CheckMousePosition()
	{
		// Input is ignored while any modal is open.
		if (sceneCon.modalCount <= 0) {
			if (Input.GetMouseButtonDown (0)) {
				prevMousePos = Input.mousePosition;
			}

			// Mouse y counts from the bottom, so drags in the bottom third of the screen do
			// nothing.
			if (Input.mousePosition.y >= Screen.height / 3 && Input.GetMouseButton (0)) {
				// Example at 60 fps: deltaTime is about 0.0167, so the rate is about 1.8. A
				// 10-pixel move right gives addAngleY = -18, times 10 gives -180 degrees per
				// second.
				float i_addRate = addRateBase / Time.deltaTime;
                float addAngleY = -i_addRate * (Input.mousePosition.x - prevMousePos.x);
				float addAngleX = i_addRate * (Input.mousePosition.y - prevMousePos.y);

                // Above 65% of screen height a horizontal drag turns the wheel the other way.
                if (Input.mousePosition.y / Screen.height > 0.65f)
                {
                    addAngleY *= -1;
                }

                addAngle = addAngleY * addRateSub;
				// Vertical movement wins when its size doubled exceeds the horizontal size.
				if (Mathf.Abs (addAngleX) * 2 > Mathf.Abs (addAngleY)) {
					addAngle = addAngleX * addRateSub;
				}

				if (addAngle > maxAddAngle) {
					Messages.DebugLog ("OVER_MAX_+");
					addAngle = maxAddAngle;
				}
				if (addAngle < -maxAddAngle) {
					Messages.DebugLog ("OVER_MAX_-");
					addAngle = -maxAddAngle;
				}

				if (addAngle != 0) {
					nowRotating = true;
					nowAdjustRotate = false;
				}


			}
			// Updated every frame, even with no button held, so each delta covers a single frame.
			prevMousePos = Input.mousePosition;
		}
	}

	/// <summary>
	/// The front card is picked before rotating. Speed then decays by dampingRate*deltaTime toward
	/// threshold, e.g. 1000 degrees per second with damping 1000 slows for about a second, and once
	/// it reaches the threshold snapping takes over.
	/// </summary>
	void RotateBandIcons()
	{
		GetSelectBandLogo ();
		RotateObject (addAngle);

		if (addAngle > threshold) {
			addAngle -= dampingRate * Time.deltaTime;
            if (addAngle <= threshold)
            {
                nowRotating = false;
            }
		}
		else if (addAngle < -threshold) {
			addAngle += dampingRate * Time.deltaTime;
            if (addAngle >= -threshold)
            {
                nowRotating = false;
            }
		}
		else {
			nowRotating = false;
		}

		if (!nowRotating) {
			nowAdjustRotate = true;	
		}
	}

    /// <summary>
    /// Adds speed times deltaTime and wraps the angle, e.g. 365 becomes 5 and -10 becomes 350. Each
    /// card is then moved to the world position of its slot anchor.
    /// </summary>
    void RotateObject(float i_add_angle)
	{
        nowAngle += i_add_angle * Time.deltaTime;

		if (nowAngle > 360) {
			nowAngle = nowAngle % 360;
		}
		if (nowAngle < 0) {
			nowAngle += 360;
		}

        RootLogoRoller.localEulerAngles = new Vector3(nowAngle, 0, 0);

		foreach (Transform t in rotateLogoTrans) {
			TrainingBandLogo d = t.GetComponent<TrainingBandLogo>();

			Vector3 prevPos = d.transform.position;
			d.transform.position = rotatePositionTrans [d.posnum].position;
			Vector3 newPos = d.transform.position;

			CheckBandInfoRenew (d, prevPos, newPos);
		}
	}

	void CheckBandInfoRenew(TrainingBandLogo makeBandLogo,Vector3 prevPos, Vector3 newPos)
	{
		// A card moving back (z decreasing) that crosses its parent's z gets relabelled from its
		// neighbour: the next slot's index minus one, or the previous slot's index plus one,
		// depending on this object's height relative to the parent. This lets more bands than
		// slots pass through the wheel.
		if (prevPos.z > newPos.z) {
			if (newPos.z <= makeBandLogo.transform.parent.position.z) {
				if (this.transform.position.y > makeBandLogo.transform.parent.position.y) {
					int nextNum = GetBandNumPrevItemsNext (makeBandLogo.posnum);
					makeBandLogo.SetBandInfo (nextNum);	
				} else {
					int prevNum = GetBandNumNextItemsPrev (makeBandLogo.posnum);
					makeBandLogo.SetBandInfo (prevNum);
				}
			}
		}

		// Alphas are refreshed only when the front slot changed since the last Update.
		if (activeBandNum != prevActiveBandNum) {
			makeBandLogo.SetItemAlpha (activeBandNum);
		}
	}

	void AdjustStopBandIcons()
	{
		// Target angle for the front slot, e.g. slot 7 gives 390 % 360 = 30. Slot 6 gives 0, which
		// becomes 360 when the wheel is above 180, so it does not swing the long way round.
		stopAngle = (30 * activeBandNum + 180) % 360;

		if (stopAngle < 0) {
			stopAngle += 360;
		}

		if (stopAngle == 0 && nowAngle > 180) {
			stopAngle = 360;
		}

		// Moves at 20 degrees per second toward the target and stops once it is reached or
		// crossed.
		if (nowAngle > stopAngle) {
			RotateObject(-20);
            if (nowAngle <= stopAngle)
            {
                nowAdjustRotate = false;
            }
		} else if (nowAngle < stopAngle) {
			RotateObject(20);
            if (nowAngle >= stopAngle)
            {
                nowAdjustRotate = false;
            }
		}
		// A gap over 350 degrees means the wrap at 0/360 has been crossed, so snapping stops.
		if (Mathf.Abs (nowAngle - stopAngle) > 350) {
			nowAdjustRotate = false;
		}
	}
		
	void GetSelectBandLogo()
	{
		// The front card is the one with the smallest local z below posZforActiveCheck. If no card
		// qualifies, slot 0 is used.
		float i_z = 999;
		activeBandNum = 0;

		for(int i = 0;i < rotateLogoTrans.Length;i++)
		{
			if (rotateLogoTrans [i].localPosition.z < posZforActiveCheck) {
				if (rotateLogoTrans[i].localPosition.z < i_z) {
					i_z = rotateLogoTrans [i].localPosition.z;
					activeBandNum = i;
				}
			}
		}

		// Every card is told its state, but SetActiveObject only tweens the cards whose state
		// flips.
		for (int i = 0; i < rotateLogoTrans.Length; i++) {
			if (i == activeBandNum) {
				rotateLogoTrans [i].GetComponent<TrainingBandLogo> ().SetActiveObject (true);
			} else {
				rotateLogoTrans [i].GetComponent<TrainingBandLogo> ().SetActiveObject (false);
			}
		}
	}

    void RotateCharactors()
    {
        // While charaAddAngle is nonzero the character swing accumulates each frame, clamped to
        // ±charaAngleMax. Otherwise it eases back at damping_coefficient_chara degrees per second
        // and snaps to 0 within 1 degree.
        if (charaAddAngle != 0)
        {
            charaAngle += (charaAddAngle + Time.deltaTime);

            if (charaAngle > charaAngleMax)
            {
                charaAngle = charaAngleMax;
            }
            else if (charaAngle < -charaAngleMax)
            {
                charaAngle = -charaAngleMax;
            }

            RootCharaObject.localEulerAngles = new Vector3(0, charaAngle, 0);
        }
        else if (charaAngle > 1)
        {
            charaAngle -= damping_coefficient_chara * Time.deltaTime;
            if (charaAngle < 1)
            {
                charaAngle = 0;
            }
            RootCharaObject.localEulerAngles = new Vector3(0, charaAngle, 0);
        }
        else if (charaAngle < -1)
        {
            charaAngle += damping_coefficient_chara * Time.deltaTime;
            if (charaAngle > -1)
            {
                charaAngle = 0;
            }
            RootCharaObject.localEulerAngles = new Vector3(0, charaAngle, 0);
        }
    }

    int GetBandNumPrevItemsNext(int posnum)
	{
		// The index one before the next slot's band, wrapped over bandIDs, e.g. if the next slot
		// shows 0 this returns Count-1.
		int nextNum = GetNextBandNum (posnum) - 1;
        if (nextNum <= -1)
        {
            nextNum = BandData.bandIDs.Count - 1;
        }
        if (nextNum >= BandData.bandIDs.Count)
        {
            nextNum = 0;
        }
		return nextNum;
	}

	int GetBandNumNextItemsPrev(int posnum)
	{
		// The index one after the previous slot's band, wrapped over bandList, e.g. if the
		// previous slot shows the last index this returns 0.
		int prevNum = GetBeforeBandNum (posnum) + 1;
        if (prevNum >= BandData.bandList.Count)
        {
            prevNum = 0;
        }
        if (prevNum <= -1)
        {
            prevNum = BandData.bandList.Count - 1;
        }
        return prevNum;
	}

	int GetNextBandNum(int posnum)
	{
		int nextPos = posnum + 1;
		if (nextPos > rotateLogoTrans.Length - 1) {
			nextPos = 0;
		}
		return rotateLogoTrans [nextPos].GetComponent<TrainingBandLogo> ().bandnum;
	}

	int GetBeforeBandNum(int i_pos)
	{
		int prevPos = i_pos - 1;
		if (prevPos < 0) {
			prevPos = rotateLogoTrans.Length - 1;
		}
		return rotateLogoTrans [prevPos].GetComponent<TrainingBandLogo> ().bandnum;
	}

	/// <summary>
	/// Stores the front band, and opens play style only for bands whose open_idx is not 0.
	/// </summary>
	public void onPushBandInfo()
    {
        int bandnum = rotateLogoTrans[activeBandNum].GetComponent<TrainingBandLogo>().bandnum;
        int bandID = BandData.bandIDs[bandnum];

        SelectStageData.band_id = bandID;
        if (BandData.bandList[bandID].open_idx != 0)
        {
            this.callBackPlayStyle(BandData.bandList[bandID]);
        }
       
	}

	public void onPushDecide()
	{
			int bandnum = rotateLogoTrans [activeBandNum].GetComponent<TrainingBandLogo> ().bandnum;
			int bandID = BandData.bandIDs [bandnum];
            BandInfo band = BandData.bandList[bandID];
			// Saved as the last played band, so the next SetActive starts the wheel on it.
			PlayerPrefs.SetInt ("LAST_PLAY_BAND", bandID);
			PlayerPrefs.Save ();

            menuSelect.SetActive(band, OnPushTraining, OnPushEvolution);
	}

    void OnPushTraining(BandInfo band)
    {
        SelectStageData.band_id = band.id;

        // Bands with open_idx 0 are ignored. Open bands go straight on; others are enrolled first,
        // and endEnrollBand then continues.
        if (band.open_idx != 0)
        {
            if (band.open_flg)
            {
                execPushBand(band.id);
            }
            else
            {
                enrollBand(band.id);
            }
        }
    }

    void OnPushEvolution(BandInfo band)
    {
        callBackEvolution(band);
    }

    public void execPushBand(int i_band_id)
    {
        // Clearing isActive stops Update's wheel logic before control passes to the caller.
        isActive = false;
		band_id = i_band_id;
        this.callBackSelectBand(BandData.bandList[band_id]);
	}

    void enrollBand(int i_band_id)
    {
        InstantiateObjects("Prefabs/D_ConnectObjects/", "00_EnrollBand", this.gameObject);
        // The enrollment object is looked up by name among this object's children.
        transform.FindChild("00_EnrollBand").GetComponent<quest_EnrollBandInfo>().setActive(i_band_id, endEnrollBand);
    }

    void endEnrollBand(int i_band_id)
    {
        band_id = i_band_id;
        execPushBand(i_band_id);
    }
}
