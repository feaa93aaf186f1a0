/*
 * Keeps Event10 boss data on top of the Event09 user data: an appearance flag, boss info, boss
 * stage id and details, and a gauge. Init resets these fields and creates fresh objects. SetInfo
 * then fills them from a key/value dictionary, so Init has to run before SetInfo for bossInfo and
 * bossStage to exist.
 */
using UnityEngine;
using System.Collections.Generic;

public class Event10_UserInfo : Event09_UserInfo {

	public bool bossAppearFlg;	// ボス出現フラグ
	public BossInfo bossInfo;	// ボス情報
	public int enemy_stage_id;
	public ReleaseEventStageInfo bossStage;	// ボスステージ情報
	public float boss_gauge;
	
	public Event10_UserInfo() : base() {
	}
	
	public Event10_UserInfo(Dictionary<string, object> in_data) : base (in_data) {
	}
	
	// クラスの初期化
	public override void Init() {
		base.Init ();
		bossAppearFlg = false;
		enemy_stage_id = 0;
		// Fresh objects are created here because SetInfo fills them in place instead of replacing
		// them.
		bossInfo = new BossInfo();
		bossStage = new ReleaseEventStageInfo();
		boss_gauge = 0f;
	}
	
	// 情報設定 isUpdate=アップデートフラグ
	public override void SetInfo(Dictionary<string, object> in_data, bool isUpdate = false) {
		// The base is always called with isUpdate set to false, whatever value was passed in.
		base.SetInfo (in_data, false);

		// ボス出現フラグ
		int enemy_flag = Utility.changeIntItem(in_data, "enemy_flag", 0);
		// Only the value 1 sets the flag. Any other value leaves it as it was, and SetInfo never
		// clears it.
		if (enemy_flag == 1) {
			bossAppearFlg = true;
		}
		// ボス情報
		if (in_data.ContainsKey("enemy_info") && in_data["enemy_info"].GetType() == typeof(Dictionary<string, object>)) {
			bossInfo.setBossOne(in_data["enemy_info"] as Dictionary<string, object>);
		}
		// ボス
		enemy_stage_id = Utility.changeIntItem(in_data, "enemy_stage_id", 0);
		if (in_data.ContainsKey("enemy_stage_info") && in_data["enemy_stage_info"].GetType() == typeof(Dictionary<string, object>)) {
			bossStage.setBossStageOne(in_data["enemy_stage_info"] as Dictionary<string, object>);
		}
		// ボスゲージ
		boss_gauge = Utility.changeFloatItem(in_data, "enemy_gauge", 0f);
	}
}
