/*
 * Event09 user event data that adds a confirmed roulette, area and stage read from a data
 * dictionary. SetInfo clears all three through Init and then rebuilds them. The stage and area are
 * read only when roulette_stage_data is present.
 */
using System.Collections.Generic;
using UnityEngine;

public class Event09_UserInfo : UserEventInfo
{
    public RouletteTextData confirmedRoulette;
    public EventAreaInfo confirmedArea;
    public ReleaseEventStageInfo confirmedStage;

    public Event09_UserInfo() {}

    public Event09_UserInfo(Dictionary<string, object> in_data) : base(in_data) {}

    public override void Init()
    {
        base.Init();
        confirmedRoulette = null;
        confirmedArea = null;
        confirmedStage = null;
    }

    public override void SetInfo(Dictionary<string, object> in_data, bool isUpdate = false)
    {
        // Init runs first, so missing keys leave the fields null rather than holding values from
        // an earlier call.
        Init();

        if (in_data.ContainsKey("roulette_stage_data"))
        {
            var roulette_stage_data = in_data["roulette_stage_data"] as Dictionary<string, object>;
            if (roulette_stage_data != null)
            {
                // Only the first entry is used, and its key must parse as an integer or int.Parse
                // throws. The whole dictionary goes to the music and challenge setters.
                foreach (var kvp in roulette_stage_data)
                {
                    var rouletteId = int.Parse(kvp.Key);

                    confirmedRoulette = new RouletteTextData();
                    confirmedRoulette.SetMusicList(roulette_stage_data);
                    confirmedRoulette.SetChoiceMusic(rouletteId);
                    confirmedRoulette.SetChallengeList(roulette_stage_data);
                    confirmedRoulette.SetChoiceChallenge(rouletteId);
                    break;
                }
            }

            if (in_data.ContainsKey("m_event_tour_stage"))
            {
                var m_event_tour_stage = in_data["m_event_tour_stage"] as Dictionary<string, object>;
                if (m_event_tour_stage != null)
                {
                    confirmedStage = new ReleaseEventStageInfo(m_event_tour_stage);
                }
            }

            if (in_data.ContainsKey("m_event_tour_area"))
            {
                var m_event_tour_area = in_data["m_event_tour_area"] as Dictionary<string, object>;
                if (m_event_tour_area != null)
                {
                    confirmedArea = new EventAreaInfo(m_event_tour_area);
                }
            }
        }
    }
}
