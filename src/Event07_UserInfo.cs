/*
 * Per-user event state for this event type, parsed from a server dictionary: a boss appearance
 * flag, boss details, the boss stage and its id, and a boss gauge value. Init resets these to
 * defaults, and SetInfo rebuilds them from the data after the base class has read its own fields.
 */
using System.Collections.Generic;

public class Event07_UserInfo : UserEventInfo
{
	public bool bossAppearFlg = false;

	public BossInfo bossInfo;
	public int enemy_stage_id;
	public ReleaseEventStageInfo bossStage;
	/// <summary>
	/// Raw gauge value; the stage select page divides it by 100 to fill its meter.
	/// </summary>
	public float boss_gauge;

	public Event07_UserInfo():base(){}
	public Event07_UserInfo(Dictionary<string, object> in_data):base( in_data ){}

	/*	‰Šú‰»	*/
	public override void Init()
	{
		base.Init();

		bossAppearFlg = false;
		
		bossInfo = new BossInfo();
		bossStage = new ReleaseEventStageInfo();
		boss_gauge = 0;
	}

	/*	î•ñ‚ðƒZƒbƒg‚·‚é	*/
	public override void SetInfo( Dictionary<string, object> in_data, bool isUpdate = false )
	{
		base.SetInfo( in_data, false );

		/*	bool “W‚Â†		*/
		int flag = Utility.changeIntItem( in_data, "enemy_flag", 0 );
		// Only a value of 1 sets the flag; any other value leaves the flag as it was.
		if( flag == 1 ){
			bossAppearFlg = true;
		}

		// boss
		bossInfo = new BossInfo();
		// {boss_id, boss_name, attr, atk_attr, hp, spd, atk} °‚½‚Ü‚È‚¢‚È‚ç object “àL
		if( in_data.ContainsKey("enemy_info") && in_data["enemy_info"].GetType() == typeof( Dictionary<string, object>) ) { bossInfo.setBossOne( in_data["enemy_info"] as Dictionary<string, object> ); }

		// enemy_stage_id
		enemy_stage_id = Utility.changeIntItem(in_data,"enemy_stage_id",0);
		// enemy_stage_info
		bossStage = new ReleaseEventStageInfo();
		// Nested data is parsed only when the key exists and its value is exactly a
		// Dictionary<string, object>; otherwise the freshly created empty objects are kept.
		if( in_data.ContainsKey("enemy_stage_info") && in_data["enemy_stage_info"].GetType() == typeof( Dictionary<string, object>) ) { bossStage.setBossStageOne( in_data["enemy_stage_info"] as Dictionary<string, object> ); }

		// enemy_gauge
		boss_gauge = Utility.changeFloatItem(in_data,"enemy_gauge",0);
	}
}
