/*
 * Runs the band evolution screen: it shows current stats beside the stats after the next step,
 * lists the items that step needs against what the user holds, and sends the evolution request.
 * SetActive starts a tutorial whose completion calls ExecActive. Below step 4, ExecActive fetches
 * the next step's master data, and SetEvolvBand parses it into needItems. An item-list refresh
 * then fills in held counts before DispNeedItems shows them. On a successful evolution an effect
 * plays with its widgets raised by evolvDepth. DispEnd lowers them again and rebuilds the screen
 * from the stored band.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BandEvolvController : common_Controller {

    // バンドの状態に合わせた表示
    public quest_MakeCharaItems beforeCharas;
    public quest_MakeCharaItems afterCharas;
    public GameObject afterWhenEvolvMax;

    public BandEvolvSendServer sendEvolution;
    // 持っている進化アイテムの数の表示
    public BandDispEvolution dispEvolution;

    // ここから変化させるラベル
    // 現時点のパラメータ
    public UILabel beforeCharaLevel;
    public UILabel beforeCharaMaxLevel;
    public UILabel beforeCharaSoul;
    public UILabel beforeCharaTension;
    public UISprite beforeCharaSoulIcon;

    // 進化後のパラメータ
    public UILabel afterCharaLevel;
    public UILabel afterCharaMaxLevel;
    public UILabel afterCharaSoul;
    public UILabel afterCharaTension;
    public UISprite afterCharaSoulIcon;

    // ここまで

    // 進化最終状態のパラメータ
    public UISprite lastCharaSoulIcon;
    //ボタンウィジット
    public UIWidget[] buttonWidget;
    public GameObject decideButton;

    private BandInfo myBand;

    // 持っている進化アイテムの数
    private List<NeedEvolvItemInfo> needItems;
    // 進化アイテムを表示する
    public BandEvolvNeedNum[] needItemNeeds;

    public Transform[] t_evolvEffectItems;
    /// <summary>
    /// Depth offset added to every widget under t_evolvEffectItems while the success effect plays
    /// and subtracted again in DispEnd, so the two uses must stay paired.
    /// </summary>
    public int evolvDepth;

//// 初期
    public void SetActive(BandInfo band) {
        myBand = band;
        GameObject tutorialObj = new GameObject("tutorial");
        SubTutorialController tutorial = tutorialObj.AddComponent<SubTutorialController>();
        tutorial.SetActive(SubTutorialController.TUTORIAL_TYPE.BAND_EVOLUTION, false,
        		this.ExecActive);

        // Step 4 is treated as the final step: the buttons are greyed and the decide button's
        // collider is disabled so it takes no presses.
        if ( myBand.evolvStep >= 4 )
        {
            SetColorWidgets( buttonWidget, Color.gray );
            decideButton.GetComponent<BoxCollider>().enabled = false;
        }else
        {
            SetColorWidgets( buttonWidget, Color.white );
        }
    }
    private void SetColorWidgets( UIWidget[] widgets, Color color )
    {
        foreach ( UIWidget widget in widgets )
        {
            widget.color = color;
        }
    }

	private void ExecActive(){

        beforeCharas.setActive(myBand.id, myBand.evolvStep, true);
        // The level is zero-padded to two digits, so 7 shows as "07". The {0:#,0} format adds
        // group separators, so 12345 becomes "12,345".
        beforeCharaLevel.text = myBand.level.ToString().PadLeft(2, '0');
        beforeCharaMaxLevel.text = myBand.maxLevel.ToString();
        beforeCharaSoul.text = string.Format("{0:#,0}", myBand.soul);
        beforeCharaTension.text = string.Format("{0:#,0}", myBand.hp);
        beforeCharaSoulIcon.gameObject.SetActive(true);
        beforeCharaSoulIcon.spriteName = getSoulIconSpriteName(myBand);

		// 進化後のパラメータを代入
        if(myBand.evolvStep < 4) {
            afterCharas.setActive(myBand.id, myBand.evolvStep+1, true);
            afterCharas.gameObject.SetActive(true);
            afterWhenEvolvMax.SetActive(false);

            ConnectContainer connect = new ConnectContainer();
            connect.url = "http://api.game.example/1/band/getBandEvolMst";
            connect.key_value.Add("band_id", myBand.id);
            connect.key_value.Add("evol_step", myBand.evolvStep+1);
            connect.SuccessedCallBack = SetEvolvBand;
            getJson( connect );
        }
        else {
            afterCharas.gameObject.SetActive(false);
            afterWhenEvolvMax.SetActive(true);
            lastCharaSoulIcon.spriteName = getSoulIconSpriteName(myBand);
        }
    }
    private void SetEvolvBand( object json ) {
        Dictionary<string, object> data = json as Dictionary<string, object>;

        // 進化後のバンドMAXレベルの表示
        int afterBandDefaultMaxLevel = Utility.changeIntItem(data, "band_default_max_level", 0);
        // 進化後のテンションの表示
        int afterBandDefaultTension = Utility.changeIntItem(data, "band_default_tension", 0);
        // ソウルはcharaの合計値にて計算するため、新規に数値を取得させる

        int afterBandDefaultSoul = myBand.GetBaseSoul( data );
        // 次の進化で必要なアイテムとその数
        string[] evolvIds = Utility.changeStringItem(data, "evol_item_ids", string.Empty).Split(',');
        string[] evolvNums = Utility.changeStringItem(data, "evol_item_nums", string.Empty).Split(',');

        needItems = new List<NeedEvolvItemInfo>();

        // needItems gets one entry per id in gameConfig.CONST_EVOLV_SCORE, in that order, so its
        // length and order do not depend on the server response. Ids the server does not list are
        // left as created here.
        for(int i = 0; i < gameConfig.CONST_EVOLV_SCORE.Length; i++) {
            int setNum = gameConfig.CONST_EVOLV_SCORE[i];
            NeedEvolvItemInfo info = new NeedEvolvItemInfo();
            info.id = setNum;
            needItems.Add(info);
        }

            // Counts are applied only when both lists have the same length; a mismatch leaves
            // every required count untouched. An id that is not in CONST_EVOLV_SCORE matches no
            // entry and is ignored.
            if(evolvIds.Length == evolvNums.Length) {
            for(int i = 0; i < evolvNums.Length; i++) {
                int id = Utility.changeIntItem(evolvIds[i]);
                int num = Utility.changeIntItem(evolvNums[i]);
                for(int j = 0; j < needItems.Count; j++) {
                    if(id == needItems[j].id) {
                        needItems[j].num = num;
                    }
                }
            }
        }



        afterCharaLevel.text = "01";
        afterCharaMaxLevel.text = afterBandDefaultMaxLevel.ToString();
        afterCharaSoul.text = string.Format("{0:#,0}", afterBandDefaultSoul);
        afterCharaTension.text = string.Format("{0:#,0}", afterBandDefaultTension);
        afterCharaSoulIcon.gameObject.SetActive(true);
        // Uses the current band's attribute, so the before and after icons show the same sprite.
        afterCharaSoulIcon.spriteName = getSoulIconSpriteName(myBand);

        // Once the required counts are known, the user's item list is refreshed. EndGetItem runs
        // when the refresh returns and reads UserData.itemList.
        GameObject connectObj = InstantiateObjects("Prefabs/D_ConnectObjects/", "00_getItemLiust", this.gameObject);
        connectObj.GetComponent<scene_Controller_GetItemList>().getItemList(EndGetItem);
    }

    private void EndGetItem() {
        // 持っている進化アイテムの数を取得
        for(int i = 0; i < needItems.Count; i++) {
            foreach(var myItem in UserData.itemList) {
				Debug.Log("USERITEM:" + myItem.id + ",cont =" + myItem.item_cnt);
                if(needItems[i].id == myItem.id) {
                    needItems[i].having = myItem.item_cnt;
                }
            }
        }
        DispNeedItems();
    }

    private void DispNeedItems() {
        // Each needItemNeeds slot is paired by index with needItems, so the scene needs one slot
        // per CONST_EVOLV_SCORE entry.
        if(needItems.Count != needItemNeeds.Length) {
            Debug.LogError("SET needItemNeeds.Count=NeedItems.Count!!");
        }
        for(int i = 0; i < needItemNeeds.Length; i++) {
            needItemNeeds[i].SetActive(needItems[i]);
        }
    }

//// ボタン押したときに
    public void OnPushEvolution() {
        // バンドのレベルがMAXかどうか
        if(myBand.level >= myBand.maxLevel) {
            bool flag = true;
            // 進化アイテムが足りるかどうか
            foreach(var data in needItems) {
                if(data.num > data.having) {
                    flag = false;
                }
            }
            if(flag) {
                sendEvolution.EvolutionBand(myBand, SuccesedEvolution, FailedEvolution);
            }
            else {
                popErrorWindow("進化に必要なアイテムが足りません");
            }
        }
        else {
            popErrorWindow("進化するにはレベルをMAXにする必要があります");
        }
    }

    private void SuccesedEvolution() {
        Debug.Log("SuccesedEvolution");
        dispEvolution.SetActive(myBand, needItemNeeds, evolvDepth, beforeCharas, DispEnd);
        // Copies the stored band's evolvStep into playStyle, which TrainingStudioSelect uses when
        // drawing the band's characters.
        BandData.bandList[myBand.id].playStyle = BandData.bandList[myBand.id].evolvStep;
        for(int i=0;i<t_evolvEffectItems.Length;i++){
            EvolvEffectDepthControl(t_evolvEffectItems[i], evolvDepth);
        }
    }

    private void DispEnd() {

		// 全てのレア度でbgm
        playBGM();
        // Re-entered with the band from BandData.bandList so the screen reflects the stored band
        // after evolution. This starts a fresh tutorial check and, below the last step, a new
        // server fetch.
        SetActive(BandData.bandList[myBand.id]);
        for(int i=0;i<t_evolvEffectItems.Length;i++){
		EvolvEffectDepthControl(t_evolvEffectItems[i], -evolvDepth);
        }

    }

    /// <summary>
    /// Walks the whole subtree recursively and shifts the depth of each UIWidget it finds. Objects
    /// without a widget are skipped, but their children are still visited.
    /// </summary>
    private void EvolvEffectDepthControl(Transform in_item ,int in_addDepth){
        UIWidget widget = in_item.GetComponent<UIWidget>();
        if (widget)
        {
            widget.depth += in_addDepth;
        }

        for (int i = 0; i < in_item.childCount; i++)
        {
           EvolvEffectDepthControl(in_item.GetChild(i), in_addDepth);
        }

    }

    private void FailedEvolution() {
        Debug.Log("FailedEvolution");
    }

//// SetSprite
    private string getSoulIconSpriteName(BandInfo band) {
        // Maps zokusei_id 1 to 5 to attribute sprite names; any other id returns an empty name.
        switch(band.zokusei_id) {
        case 1: {
                return "fire";
        }
        case 2: {
                return "water";
        }
        case 3: {
                return "wood";
        }
        case 4: {
                return "light";
        }
        case 5: {
                return "dark";
        }
        default: {
                return string.Empty;
        }
        }
    }
}
