using UnityEngine;
using System.Collections.Generic;

public class NewTourAreaInfo : AreaInfo
{
	public enum AreaType
	{
		NORMAL = 0,
		REVERSE = 1,
	}

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public NewTourAreaInfo () {

	}

	/// <summary>
	/// スポットID
	/// </summary>
	/// <value>The spot_id.</value>
	public int spot_id { get; private set; }

	/// <summary>
	/// エリアのタイプ
	/// </summary>
	/// <value>The type of the area.</value>
	public int area_type { get; private set; }

	/// <summary>
	/// 難易度ＩＤ
	/// </summary>
	/// <value>The difficulty_id.</value>
	public int difficulty_id { get ; private set; }

	/// <summary>
	/// ボス面のステージＩＤ
	/// </summary>
	/// <value>The boss_stage_id.</value>
	public int boss_stage_id { get; private set; }
	
	/// <summary>
	/// エリアの演出状況
	/// </summary>
	/// <value>The area_state.</value>
	public int area_state { get; private set; }

	/// <summary>
	/// オープンフラグ
	/// </summary>
	/// <value><c>true</c> if is open; otherwise, <c>false</c>.</value>
	public bool isOpen { get; private set; }


	/// <summary>
	/// 設定呼び出し
	/// </summary>
	/// <param name="in_master"></param>
	public override void setAreaInfoOneByMaster (Dictionary<string, object> in_master)
	{
		base.setAreaInfoOneByMaster (in_master);
		spot_id = Utility.changeIntItem (in_master, "tour_spot_id", 0);
		area_type = Utility.changeIntItem (in_master, "area_type", 0);
		difficulty_id = Utility.changeIntItem (in_master, "difficulty_id", 0);
		boss_stage_id = Utility.changeIntItem (in_master, "boss_tour_stage_id", 0);

		isOpen = false;
		isNew = false;
		isCleard = false;
		area_state = 0;

		if (in_master.ContainsKey ("user_data")) {
			Dictionary<string, object> userInfo =in_master ["user_data"] as Dictionary<string, object>;
			if (userInfo != null) {
				isOpen = Utility.changeIntItem (userInfo, "open_flg", 0) == 1;
				isNew = Utility.changeIntItem (userInfo, "new_flg", 0) == 1;
				isCleard = Utility.changeIntItem (userInfo, "clear_flg", 0) == 1;
				area_state = Utility.changeIntItem (userInfo, "area_status", 0);
			}
		}
	}

	public bool IsPlayEffect() {
		return ((area_state == 0) && isOpen);
	}
	
	public void PlayEffectFinished () {
		area_state += 1;
	}
}
