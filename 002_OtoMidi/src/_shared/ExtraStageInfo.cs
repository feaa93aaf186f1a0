using System;

/// <summary>
/// A stage with an extra gift for a limited time.
/// </summary>
public class ExtraStageInfo
{
	public int quest_id;
	public int extra_type;
	public DateTime limitTime;
}
