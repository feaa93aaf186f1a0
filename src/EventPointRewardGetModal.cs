/*
 * Shows a modal of earned event rewards. A SetActive overload stores the reward list and one
 * completion callback, opens the modal, spawns one item icon per reward in gridParent and appends
 * notes to lblItemInformation. An empty or null list skips the modal and goes straight to
 * OnPushClose, which hides it and runs whichever callback is stored. Update calls checkEnd every
 * frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventPointRewardGetModal : common_Controller
{
    /// <summary>
    /// ※ RoomPrefabs/Event/EventPointRewardModalを利用するように指定
    /// </summary>
    public const string PREFAB_NAME = "EventPointRewardModal";

    /// <summary>
    /// タイトル表示ラベル
    /// </summary>
    public UILabel lblTitle;
    public const string PREFAB_TITLE_POINT = "ポイント達成!";
    public const string PREFAB_TITLE_MISSION = "報酬獲得";

    private ResultInfo      serverResult;

    /// <summary>
    /// RewardInfoから作成する報酬のアイテムが並ぶ配置場所
    /// </summary>
    public UIGrid           gridParent;

    /// <summary>
    /// 入手したアイテムの扱いなどの説明
    /// </summary>
    public UILabel          lblItemInformation;

    /// <summary>
    /// 音ゲー画面遷移が必要な場合は対処できるようにこのクラスではCallbackを保持する
    /// </summary>
    private System.Action<ResultController.RESULT_STATE>     callbackMusicGame;
    private ResultController.RESULT_STATE resultState;

    /// <summary>
    /// ファクトリークラスで構成するような場合はこちらが利用する
    /// </summary>
    private System.Action callbackFactory;

    /// <summary>
    /// 楽曲ランキングで取得した場合
    /// </summary>
    private List<RewardInfo> listGiftByEventPoint;

    /// <summary>
    /// 領域ランキングで取得した場合
    /// </summary>
    private Dictionary<int, List<RewardInfo>> dicPointGift;

    /// <summary>
    /// [SPの改善] 手持ちラベル・ジェムラベル等を手前に表示するのに利用
    /// </summary>
    public int addDepthForItemsObject = 20;


    void Update()
    {
        this.checkEnd();
    }

    /// <summary>
    /// 汎用的な利用の想定
    /// </summary>
    public void SetActive( List<RewardInfo> in_listGift, System.Action<ResultController.RESULT_STATE> in_callBack = null )
    {
        // This overload keeps lblTitle and lblItemInformation as set in the prefab, so
        // SetTextInformation appends to that text. It sets only callbackMusicGame.
        this.listGiftByEventPoint = in_listGift;
        this.callbackMusicGame = in_callBack;

        if( in_listGift != null && in_listGift.Count > 0 ) {
            this.onModal_Appear( false );
            CreateGiftItemList( this.listGiftByEventPoint );
            SetTextInformation( in_listGift );

        }
        else {
            OnPushClose();
        }
    }

    /// <summary>
    /// Title and detail are replaced first, so the notes SetTextInformation appends follow
    /// in_textDetail. It sets only callbackFactory.
    /// </summary>
    public void SetActive( List<RewardInfo> in_listGift, System.Action in_callBack = null, string in_textTitle = PREFAB_TITLE_POINT, string in_textDetail = "" )
    {
        this.listGiftByEventPoint = in_listGift;
        this.callbackFactory = in_callBack;
        this.lblTitle.text = in_textTitle;
        this.lblItemInformation.text = in_textDetail;

        if( in_listGift != null && in_listGift.Count > 0 ) {
            this.onModal_Appear( false );
            CreateGiftItemList( this.listGiftByEventPoint );
            SetTextInformation( in_listGift );

        }
        else {
            OnPushClose();
        }
    }

    /// <summary>
    /// Scans every reward: giftItemType 16 counts as an episode, and any other type as a
    /// present-box item. Each note is appended at most once, present-box first. For example, one
    /// episode plus two other items appends both notes.
    /// </summary>
    private void SetTextInformation( List<RewardInfo> in_listGiftInfo )
    {
        bool isGetRoomMedal = false;
        bool isGetEpisode = false;

        for ( int i = 0; i < in_listGiftInfo.Count; i++ ) {
            RewardInfo info = in_listGiftInfo[ i ];

            // エピソード
            if( info.giftItemType == 16 ) {

                isGetEpisode = true;

            } else {

                isGetRoomMedal = true;
            }
        }

        if ( isGetRoomMedal ) {
            
            lblItemInformation.text += "報酬はプレゼントBOXから受け取ってください。\n";
        }

        if ( isGetEpisode ) {

            lblItemInformation.text += "エピソードが追加されました、\nエピソードページよりご確認ください。\n";
        }
    }

    /// <summary>
    /// 報酬リストから報酬ウィンドウに配置する報酬アイテムを作成する
    /// </summary>
    public void CreateGiftItemList( List<RewardInfo> in_listGiftInfo )
    {
        // Without a grid no icons are made, but the caller still appends the information text.
        if( this.gridParent == null ) return;

        // Utilityでアイテムを作成して結果を処理していく
        int index = 1;

        foreach( var giftInfo in in_listGiftInfo ) {

            // One icon per reward is parented to the grid, renamed with a running number from 1
            // and scaled to 0.85.
            GameObject objItem = InstantiateObjects( "Prefabs/C_CommonItems/Parts/", "Item", this.gridParent.gameObject );
            ItemIconRenewalType01 renewalItem = objItem.GetComponent<ItemIconRenewalType01>();

            renewalItem.gameObject.name = renewalItem.gameObject.name + index.ToString();
            renewalItem.transform.localScale = new Vector3( 0.85f, 0.85f, 0.85f );

            // Card rewards pass the card's own name and data; other rewards use giftName.
            if( giftInfo.giftCard != null ) {
                renewalItem.SetActive( giftInfo.giftItemType, giftInfo.giftItemID, giftInfo.giftItemCount, giftInfo.giftCard.myCard.name, giftInfo.giftCard.myCard );
            } else {
                renewalItem.SetActive( giftInfo.giftItemType, giftInfo.giftItemID, giftInfo.giftItemCount, giftInfo.giftName );
            }


            index++;
        }

        // [SP固有の問題か] アイテムの表示状況にあわせてDepth調整する
        Utility.NguiAddDepth( this.gridParent.transform, this.addDepthForItemsObject );

        // Depth is raised only after all icons exist, so every icon gets it; Reposition then lays
        // the new children out in the grid.
        this.gridParent.Reposition();

    }

    /// <summary>
    /// ウィンドウを非表示にする
    /// </summary>
    public void OnPushClose()
    {
        // Runs after the modal is hidden. If both callbacks hold values, callbackMusicGame wins
        // and receives resultState as stored.
        this.onModal_Hide();

        if ( callbackMusicGame != null ) {
            callbackMusicGame( resultState );
        }else if ( callbackFactory != null ) {
            callbackFactory();
        }
    }
}
