/*
 * Fills an NGUI boss panel from an EventBossInfo. SetActive stores the boss and event data, writes
 * each assigned optional widget, starts a two-step texture load and turns on the GameObjects
 * listed for the boss's enemyStatus. The load is a small state machine on imageLoadStatus: the
 * boss image is requested first, and the gauge-max icon is requested after setImageData applies
 * it. Either step is skipped when its widget or data is missing. When isCountdown is set, Update
 * refreshes a countdown to the escape time once per second and runs callbackEndCount when it
 * expires.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// イベントで利用する<br/>
/// 国内のイベントボス演出で利用する<br/>
/// ・ボス画像<br/>
/// ・ボス名<br/>
/// ・ボスHPゲージ<br/>
/// ・ボス出現ゲージ<br/>
/// などを任意にラベルで配置する<br/>
/// 出現要素が不要ならMonoBehaviourだけでだけでも利用可能
/// </summary>
public class EventBossInfoViewer : common_Controller
{
    /// <summary>
    /// テクスチャを置換する過程を可視化する
    /// </summary>
    private ImageLoadStatus imageLoadStatus;

    /// <summary>
    /// HTTPで画像を読み込む関係上動的になっている
    /// 直接フルパスで指定することが出来ないのでFileNameだけを利用して名前を変更するプロセスを利用している
    /// </summary>
    public static readonly Dictionary<ImageLoadStatus, string> dicResourceFileName = new Dictionary<ImageLoadStatus, string>()
    {
        {
			ImageLoadStatus.NONE, string.Empty
        },
        {
			ImageLoadStatus.BOSS_MAIN, string.Empty
        },
        {
            ImageLoadStatus.GAUGE_MAX_ICON, "gauge_icon_"
        }
    };

    /// <summary>
    /// Read by every view method and by Update for the escape time; SetActive replaces it.
    /// </summary>
    public EventBossInfo eventBossInfo;

    /// <summary>
    /// Optional; used only for the gauge-max icon's folder, so when it is null that icon is never
    /// requested.
    /// </summary>
    private EventInfo eventInfo;


    // ----------------------------------
    // ゲージMAX時に登場するボスのアイコン
    // ----------------------------------
    [SerializeField, Header("※任意 ボスゲージアイコン表示テクスチャ")]
    public UITexture texGaugeMaxIcon;

    // ----------------------------------
    // ボスの背景を動的に表示する
    // ----------------------------------
    [SerializeField, Header("※任意 ボス背景表示テクスチャ")]
    public UITexture texBossAreaBackGround;

    // --------------------
    // ボスの画像を動的に表示する
    // --------------------
    [SerializeField, Header("※任意 ボス画像表示テクスチャ")]
    public UITexture texBossImage;

    // --------------------
    // ボスのエリア名を動的に表示する
    // --------------------
    [SerializeField, Header("※任意 ボス出現エリア名表示ラベル")]
    public UILabel lblAreaName;

    // --------------------
    // ボスの名前を動的に表示する
    // --------------------
    [SerializeField, Header("※任意 ボス名表示ラベル")]
    public UILabel lblBossName;

    // --------------------
    // ボスの説明を動的に表示する
    // --------------------
    [SerializeField, Header("※任意 ボス詳細表示ラベル")]
    public UILabel lblBossDescription;

    // --------------------
    // ボスの最大HPを動的に表示する
    // --------------------
    [SerializeField, Header("※任意 ボス最大HP表示ラベル")]
    public UILabel lblMaxHp;

    // ---------------------
    // ボスの現在のHPを動的に表示する
    // ---------------------
    [SerializeField, Header("※任意 ボス残HP表示ラベル")]
    public UILabel lblNowHp;

    // ------------------------
    // ボスの現在のゲージMAXを動的に表示する
    // ------------------------
    [SerializeField, Header("※任意 ボス残HPゲージ")]
    public UISprite spriteHpGauge;


    // ------------------------
    // ボスの最大ゲージ
    // ------------------------
    [SerializeField, Header("※任意 ボス出現ゲージバー表示ラベル")]
    public UILabel lblEncountGauge;

    // ------------------------
    // ボスの最大ゲージ
    // ------------------------
    [SerializeField, Header("※任意 ボス出現ゲージバー")]
    public UISprite spriteEncountGauge;

    // ------------------------
    // ボスの特殊情報 (攻略情報) など
    // ------------------------
    [SerializeField, Header("※任意 その他表示したい文言や表示情報")]
    public UILabel lblReplaceExtra;

    /// <summary>
    /// Written into lblReplaceExtra through GetTextBindFormat only when non-empty; besides the
    /// three tokens in the header, _HP_, _MAXHP_ and _GAUGE_PERCENT_ are replaced too.
    /// </summary>
    [SerializeField, Header("※任意 特定の情報を変換して表示可能 「_NAME_」=ボス名、「_AREA_」=エリア名、「_DIFF_」=★難易度値")]
    public string strReplaceExtra;

    // ------------------------
    // ボスの強さの星表示
    // ------------------------
    [SerializeField, Header("※任意 ボスの強さの星表示")]
    public DisplayBossLevel displayBossLevel;

    // ------------------------
    // ボスの属性に応じて色を動的に変更する必要がある表示パーツを取得
    // ------------------------
    [SerializeField, Header("※任意 ボスの属性に応じた属性色を設定する")]
    public UIWidget[] wgtAttributeColors;

    // ------------------------
    // ボスの属性に応じて属性に反応したアイコンを設定する必要がある表示パーツを取得
    // ------------------------
    [SerializeField, Header("※任意 ボスの属性アイコン")]
    public UISprite spriteAttributeIcon;

    // ------------------------
    // ボスの出現状況(出現) で表示したいオブジェクトがある
    // ------------------------
    [SerializeField, Header("※任意 出現時のみ表示するオブジェクト")]
    public GameObject[] objViewBossEncount;


    // ------------------------
    // ボスの出現状況(未出現) で表示したいオブジェクトがある
    // ------------------------
    [SerializeField, Header("※任意 未出現時のみ表示するオブジェクト")]
    public GameObject[] objViewBossNoEncount;

    // ------------------------
    // ボスの出現状況(継続) で表示したいオブジェクトがある
    // ------------------------
    [SerializeField, Header("※任意 継続(生存)時のみ表示するオブジェクト")]
    public GameObject[] objViewBossSurvive;

    // ------------------------
    // ボスの逃走までの残り時間を表示する際は、
    // timeLimitBossEscapeを利用する
    // ------------------------
    [SerializeField, Header("※任意 ボスの逃走までの残り時間表示")]
    public UILabel lblCountDown;

    /// <summary>
    /// Turns on the countdown in Update; CountDown clears it once the escape time has passed, so
    /// the expiry branch runs only once per countdown.
    /// </summary>
    public bool isCountdown;

    private string TEMPLATE_TIME_VIEW_01 = "{0}時間";
    private string TEMPLATE_TIME_VIEW_02 = "{0}:{1}";

    /// <summary>
    /// MinValue means the time has not been taken yet. Update copies timeLimitBossEscape into it on
    /// the first counting frame, and from then on it keeps that value for the life of this
    /// component.
    /// </summary>
    private DateTime endDate = DateTime.MinValue;

    /// <summary>
    /// カウントダウンが0になった際に実行するメソッド
    /// </summary>
    public Action callbackEndCount;

    public void Update()
    {
        if( isCountdown ) {


            if( endDate == DateTime.MinValue ) {
                endDate = eventBossInfo.timeLimitBossEscape;
            }


            CountDown();
        }
    }

    /// <summary>
    /// Seconds of frame time gathered since the last label refresh; SetActive sets it back to zero.
    /// </summary>
    private float limitUpdateTimer;

    private void CountDown( )
    {

        limitUpdateTimer += Time.deltaTime;

        if ( limitUpdateTimer >= 1.0f ) {

            // A negative remaining span means the boss has escaped, so the countdown stops. The
            // timer is not decremented here because counting ends.
            if( Utility.GetTimeLimit( endDate ).TotalSeconds < 0.0d ) {
                isCountdown = false;

                // 逃走時間を過ぎたとき
                lblCountDown.text = "------";
                // Comes from SetActive's third argument and may be null.
                if ( callbackEndCount != null ) {
                    callbackEndCount();
                }

                return;
            }


            // 毎秒 残り時間を更新
            lblCountDown.text = Utility.GetLimitTimeString(endDate, TEMPLATE_TIME_VIEW_02, Utility.FormatDateReplaceOption.ms00);
            // Subtracting 1 instead of zeroing keeps the leftover fraction, so refreshes stay
            // close to whole seconds instead of drifting later. For example 1.03 becomes 0.03.
            limitUpdateTimer--;
        }
    }

    /// <summary>
    /// カウントダウン演出中かどうか
    /// </summary>
    public bool isView;

    /// <summary>
    /// 領域表示の親演出用オブジェクト
    /// </summary>
    public GameObject objViewParent;

    /// <summary>
    /// eventBossInfo is stored first because every later step reads it. imageLoadStatus is set to
    /// BOSS_MAIN just before SetViewImage so loading always starts from the boss image. Calling
    /// without a callback clears any earlier callbackEndCount.
    /// </summary>
    public void SetActive(EventBossInfo in_eventBossInfo, EventInfo in_eventInfo = null, Action in_callbackEnd = null)
    {
        eventBossInfo       = in_eventBossInfo;
        this.eventInfo      = in_eventInfo;
        this.callbackEndCount = in_callbackEnd;

        // Restarts the one-second refresh interval for the countdown.
        limitUpdateTimer    = 0.0f;

        SetViewParameter();

        imageLoadStatus     = ImageLoadStatus.BOSS_MAIN;
        SetViewImage();

        SetStatusChange();
    }

    void SetStatusChange()
    {
        // Objects are only switched on here: the arrays for the other states are not turned off,
        // and an enemyStatus outside 0–2 changes nothing.
        switch( eventBossInfo.enemyStatus ) {

            // 未出現
            case 0:
                ViewSetting( objViewBossNoEncount );
                break;

            // 出現
            case 1:
                ViewSetting( objViewBossEncount );
                break;

            // 継続(生存)
            case 2:
                ViewSetting( objViewBossSurvive );
                break;
        }
    } 

    /// <summary>
    /// Activates every object in the array and deactivates none.
    /// </summary>
    void ViewSetting( GameObject[] in_obj )
    {
        for( int i = 0; i < in_obj.Length; i++ ) {
            in_obj[ i ].SetActive( true );
        }
    }

    /// <summary>
    /// Each optional widget is written only when it is assigned in the inspector, so a prefab can
    /// use any subset. The attribute-colour array is looped over in every case.
    /// </summary>
    void SetViewParameter()
    {
        // --------------------
        // ボスの背景画像をMODELに合わせて反映していく
        // --------------------
        if( texBossAreaBackGround != null ) {
            // The texture name is picked from the boss attribute zokusei_id and loaded
            // synchronously from the images/AttributeSpFrame/ folder in Resources.
            texBossAreaBackGround.mainTexture = Resources.Load<Texture>( "images/AttributeSpFrame/" + AtlasUtility.GetBossBackGroundSpriteByAttribute( eventBossInfo.zokusei_id ) );
        }
        // ボスのエリア名
        if( lblAreaName != null ) {
            lblAreaName.text        = eventBossInfo.eventAreaName;
        }

        // ボスの名前
        if( lblBossName != null ) {
            lblBossName.text        = eventBossInfo.name;
        }

        // ボスの説明
        if( lblBossDescription != null ) {
            lblBossDescription.text = eventBossInfo.description;
        }

        // ボスの最大HP
        if ( lblMaxHp != null ) {
            lblMaxHp.text           = eventBossInfo.hp.ToString();
        }

        // ボスの現在のHP
        if( lblNowHp != null ) {

            // Empty label text gets the plain number; otherwise the prefab text is used as a
            // template. For example, "_HP_/_MAXHP_" with nowHp 750 and hp 1000 becomes "750/1000".
            // The result replaces the template, so a later call finds no tokens and leaves the old
            // numbers.
            if ( string.IsNullOrEmpty( lblNowHp.text ) ) {
                lblNowHp.text           = eventBossInfo.nowHp.ToString();
            } else {
                lblNowHp.text           = GetTextBindFormat( lblNowHp.text );
            }
        }


        // ボスの現在のHP ゲージ
        if( spriteHpGauge != null ) {
            // The float casts keep the fraction: 750 / 1000 fills 0.75 of the gauge.
            spriteHpGauge.fillAmount = ( float ) eventBossInfo.nowHp / ( float ) eventBossInfo.hp;
        }


        // ボスの出現ゲージ
        if ( lblEncountGauge != null ) {

            if ( string.IsNullOrEmpty( lblEncountGauge.text ) ) {
                // Two-decimal percentage: afterGauge 30 of maxGauge 120 gives "25.00%". A
                // non-empty label is used as a template instead, as with lblNowHp.
                lblEncountGauge.text = ( ( float ) eventBossInfo.afterGauge / ( float ) eventBossInfo.maxGauge * 100f ).ToString( "F2" ) + "%";
            } else {
                lblEncountGauge.text = GetTextBindFormat( lblEncountGauge.text );
            }
            
        }


        // ボスの出現ゲージ
        if( spriteEncountGauge != null ) {
            // Same ratio as the label without the ×100: 30 / 120 fills 0.25.
            spriteEncountGauge.fillAmount = ( float ) eventBossInfo.afterGauge / ( float ) eventBossInfo.maxGauge;
        }


        // 特殊な情報
        if ( lblReplaceExtra != null ) {

            // An empty strReplaceExtra leaves the label's own text untouched.
            if( !string.IsNullOrEmpty( strReplaceExtra ) ) {

                lblReplaceExtra.text = GetTextBindFormat( strReplaceExtra );
            }
        }


        // ボスの強さ
        if ( displayBossLevel != null ){

            // Activated before SetBossLevel, so the star display is shown whenever it is assigned.
            displayBossLevel.gameObject.SetActive( true );
            displayBossLevel.SetBossLevel( eventBossInfo.enemy_level );
            
        }


        // 属性アイコン
        if ( spriteAttributeIcon != null ) {

            spriteAttributeIcon.spriteName =  AtlasUtility.GetSoulIconSprite( eventBossInfo.zokusei_id );
        }
        

        // どうあっても属性で色塗りはする必要があるのですべて回して色を設定しておく
        for (int i = 0; i < wgtAttributeColors.Length; i++){

            // Null entries are skipped; each remaining widget gets the normal colour for the boss
            // attribute.
            if( wgtAttributeColors[i] == null ) continue;

            wgtAttributeColors[ i ].color = gameConfig.GetAttributeColor( eventBossInfo.zokusei_id, gameConfig.ATTRIBUTE_COLOR_TYPE.TYPE_NORMAL );
        }

    }

    /// <summary>
    /// Token names for GetTextBindFormat. Each member's name is the literal token, so renaming a
    /// member changes what templates must contain.
    /// </summary>
    private enum BIND{
        _NAME_,
        _AREA_,
        _DIFF_,
        _HP_,
        _MAXHP_,
        _GAUGE_PERCENT_,
    }

    /// <summary>
    /// Replaces every occurrence of each token in turn. With afterGauge 30 and maxGauge 120,
    /// "_GAUGE_PERCENT_%" becomes "25.00%". _MAXHP_ does not contain _HP_, so the order of those
    /// two replacements does not matter.
    /// </summary>
    string GetTextBindFormat(string in_strBindTarget)
    {
        string strExtra = in_strBindTarget;

        // Concatenating the enum with an empty string turns it into its name, "_NAME_".
        strExtra = strExtra.Replace( BIND._NAME_ + "",  eventBossInfo.name                    );
        strExtra = strExtra.Replace( BIND._AREA_ + "",  eventBossInfo.eventAreaName.ToString() );
        // The difficulty token becomes a star plus the level, e.g. level 3 gives "★3".
        strExtra = strExtra.Replace( BIND._DIFF_ + "",  "★" + eventBossInfo.enemy_level       );
        strExtra = strExtra.Replace( BIND._HP_ + "",    eventBossInfo.nowHp.ToString()        );
        strExtra = strExtra.Replace( BIND._MAXHP_ + "", eventBossInfo.hp.ToString()           );
        // No percent sign is appended here, unlike the plain gauge label, so templates add their
        // own.
        strExtra = strExtra.Replace( BIND._GAUGE_PERCENT_ + "", ( ( float ) eventBossInfo.afterGauge / ( float ) eventBossInfo.maxGauge * 100f ).ToString( "F2" ) );

        return strExtra;
    }

    /// <summary>
    /// Issues at most one image request per call. The boss image step returns early, and the icon
    /// is requested later from setImageData.
    /// </summary>
    private void SetViewImage()
    {
        // 現在の状況で処理順番を入れ替える
        if( imageLoadStatus == ImageLoadStatus.BOSS_MAIN ) {

            if ( texBossImage != null ) {
                // イベントボスの画像表示
                getImageData( eventBossInfo.getBannerImageFolder(), eventBossInfo.getImageName() + ".png", eventBossInfo.version_id );
                // Returns without requesting the gauge icon; that request is made from
                // setImageData after the boss texture arrives.
                return;

            } else {
                // 現在の表示プロセスがメイン画像なのにボスUIが表示されていないのなら
                // 次の処理へ即時に飛ばす
                imageLoadStatus = ImageLoadStatus.GAUGE_MAX_ICON;
                // With no boss texture widget, the status moves on and the method re-enters to run
                // the icon step at once.
                SetViewImage();
                return;
            }
        }

        if( imageLoadStatus == ImageLoadStatus.GAUGE_MAX_ICON ) {
            // Needs both the widget and eventInfo, which supplies the folder; otherwise loading
            // ends after the first step.
            if( texGaugeMaxIcon != null && eventInfo != null ) {

                // enemyStatus 1 picks "on": with the dictionary prefix this requests
                // gauge_icon_on.png, and any other status requests gauge_icon_off.png.
                string fileName = ( eventBossInfo.enemyStatus == 1 ) ? "on" : "off";
                
                getImageData( eventInfo.GetFilePath(), dicResourceFileName[ imageLoadStatus ] + fileName + ".png", eventBossInfo.version_id );
            }
        }
    }

    /// <summary>
    /// Routes a delivered texture by imageLoadStatus. After the boss image it moves to
    /// GAUGE_MAX_ICON and calls SetViewImage to request the icon. While the status is still NONE
    /// the texture is ignored.
    /// </summary>
    public override void setImageData( Texture2D img = null )
    {
        switch( this.imageLoadStatus ) {

            case ImageLoadStatus.BOSS_MAIN:

                texBossImage.mainTexture    = img;
                // Resizes the widget to the texture's pixel size.
                this.texBossImage.MakePixelPerfect();
                this.imageLoadStatus = ImageLoadStatus.GAUGE_MAX_ICON;
                SetViewImage();
                break;

            case ImageLoadStatus.GAUGE_MAX_ICON:

                this.texGaugeMaxIcon.mainTexture = img;
                this.texGaugeMaxIcon.MakePixelPerfect();
                break;
        }
    }

    /// <summary>
    /// NONE is the value until SetActive runs. dicResourceFileName maps each status to a file-name
    /// prefix, and only GAUGE_MAX_ICON has a non-empty one.
    /// </summary>
    public enum ImageLoadStatus
    {
        NONE,
        GAUGE_MAX_ICON,
        BOSS_MAIN
    }
}
