using System.Collections.Generic;

/// <summary>
/// ハロウィンイベント用ユーザー情報
/// </summary>
public class Event03_UserInfo : UserEventInfo
{
	/// <summary>
	/// htmlからデータを取得
	/// </summary>
	/// <param name="in_data">受取り用(データ元)</param>
	/// <param name="isUpdate">True:更新、False：新規作成</param>
	public override void SetInfo (Dictionary<string, object> in_data, bool isUpdate = false)
	{
		//親クラスで共通情報もらって取得してもらう
		base.SetInfo (in_data, false);

		//ユーザーのボス戦時の情報

		//ボス戦出現フラグ
		int flag = Utility.changeIntItem (in_data, "enemy_flag", 0);
		if (flag == 1) {
			bossAppearFlg = true;
		}

		//ボス情報
		this.bossInfo = new BossInfo();
		if (in_data.ContainsKey ("enemy_info") && in_data ["enemy_info"].GetType () == typeof(Dictionary<string, object>)) {
			this.bossInfo.setBossOne (in_data ["enemy_info"] as Dictionary<string, object>);	
		}

		// ボス戦ステージID
		this.enemy_stage_id = Utility.changeIntItem (in_data, "enemy_stage_id", 0);

		//ボスステージ情報
		this.bossStage = new ReleaseEventStageInfo();
		if (in_data.ContainsKey ("enemy_stage_info") && in_data ["enemy_stage_info"].GetType () == typeof(Dictionary<string, object>)) {
			this.bossStage.setBossStageOne(in_data ["enemy_stage_info"] as Dictionary<string, object>);
		}

		// ボスゲージ
		this.boss_gauge = Utility.changeFloatItem (in_data, "enemy_gauge", 0f);
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public override void Init ()
	{
		base.Init ();
		this.bossAppearFlg = false;
		this.bossInfo = new BossInfo ();
		this.bossStage = new ReleaseEventStageInfo();
		this.boss_gauge = 0f;
	}
	
	/// <summary>
	/// デフォルトコンストラクタ
	/// </summary>
	public Event03_UserInfo()
	{
	}
	
	/// <summary>
	/// データ辞書を指定するコンストラクタ
	/// </summary>
	public Event03_UserInfo(Dictionary<string, object> in_data) : base (in_data)
	{
	}

	/// <summary>
	/// ボス出現フラグ
	/// </summary>
	public bool bossAppearFlg;

	/// <summary>
	/// ボス情報
	/// </summary>
	public BossInfo bossInfo;

	/// <summary>
	/// ボス戦ステージID
	/// </summary>
	public int enemy_stage_id;

	/// <summary>
	/// ボスステージ情報
	/// </summary>
	public ReleaseEventStageInfo bossStage;

	/// <summary>
	/// ボスゲージ
	/// </summary>
	public float boss_gauge;
}
