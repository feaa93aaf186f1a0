using System;

/// <summary>
/// A boss of an event as its viewer shows it: where it appeared, its level, hit points left, the
/// appear gauge, its state (0 not appeared, 1 appeared, 2 still alive) and when it runs away.
/// </summary>
public class EventBossInfo : BossInfo
{
	public string eventAreaName = string.Empty;
	public string description = string.Empty;
	public int enemy_level;
	public int nowHp;
	public int afterGauge;
	public int maxGauge;
	public int enemyStatus;
	public DateTime timeLimitBossEscape = DateTime.MinValue;
}
