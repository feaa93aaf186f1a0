using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Starts a stage: the stage's report to the server (its ExecGame), then the game scene with the
/// stage's settings.
/// </summary>
public class quest_StartOtoGame : common_Controller
{
	public OtoStageConf otoStage = new OtoStageConf();

	// 前の画面で読み込んだ曲
	public void setAudio(ref AudioClip in_audio)
	{
		otoStage.Bgm = in_audio;
	}

	public void setActive(BandInfo in_band, StageInfoBase in_stage, SupportInfo in_support, List<BromideMakeCardOne> in_cards, bool in_tutorial_flg)
	{
		otoStage.TrackNumber = in_stage.track_number;
		ExecGameBase exec;
		switch (in_stage.stage_type)
		{
		case StageInfoBase.STAGE_TYPE.NORMAL:
			exec = gameObject.AddComponent<TourExecGame>();
			break;
		case StageInfoBase.STAGE_TYPE.TRAINING:
			exec = gameObject.AddComponent<TrainingExecGame>();
			break;
		case StageInfoBase.STAGE_TYPE.EVENT:
		case StageInfoBase.STAGE_TYPE.EVENT_BOSS_APPEAR:
		case StageInfoBase.STAGE_TYPE.EVENT_SP_CHALLENGE:
		case StageInfoBase.STAGE_TYPE.PANEL_EVENT:
		case StageInfoBase.STAGE_TYPE.ANIME_ONAIR:
		case StageInfoBase.STAGE_TYPE.POINT_RENEW:
		case StageInfoBase.STAGE_TYPE.BOSS_RENEW:
			exec = AddReleaseEventExecGame(in_stage.event_type);
			if (exec != null) break;
			Messages.DebugLogError("no ExecGame for event type " + in_stage.event_type);
			return;
		default:
			Messages.DebugLogError("no ExecGame for " + in_stage.stage_type);
			return;
		}
		exec.ExecGame(in_band, in_stage, in_support, in_cards, LaunchGame);
	}

	private void LaunchGame(List<BromideMakeCardOne> in_cards)
	{
		// the result asks for a new token when the play began over 30 minutes before it
		UserData.oto_play_date = DateTime.Now.Add(UserData.seaver_date_diff);
		OtoGameLauncher.Instance.LaunchOtoGame(otoStage);
	}

	/// <summary>
	/// The play report of a release event's type (EventNN_ExecGame), or null for a type without one.
	/// </summary>
	ExecGameBase AddReleaseEventExecGame(int in_eventType)
	{
		switch (in_eventType)
		{
		case 1: return gameObject.AddComponent<Event01_ExecGame>();
		case 2: return gameObject.AddComponent<Event02_ExecGame>();
		case 3: return gameObject.AddComponent<Event03_ExecGame>();
		case 4: return gameObject.AddComponent<Event04_ExecGame>();
		case 5: return gameObject.AddComponent<Event05_ExecGame>();
		case 6: return gameObject.AddComponent<Event06_ExecGame>();
		case 7: return gameObject.AddComponent<Event07_ExecGame>();
		case 8: return gameObject.AddComponent<Event08_ExecGame>();
		case 9: return gameObject.AddComponent<Event09_ExecGame>();
		case 10: return gameObject.AddComponent<Event10_ExecGame>();
		default: return null;
		}
	}
}
