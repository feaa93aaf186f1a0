/*
 * Turns one studio dictionary into a StageInfoBase that always has the TRAINING stage type, plus
 * studio-only effect rank, play count and cost fields.
 */
using System.Collections.Generic;

public class StudioInfo : StageInfoBase
{
    public int effectRank;
    public int playCount;
    public int needSoundoll;

    public StudioInfo(Dictionary<string, object> i_studio)
    {
        SetStudioOne(i_studio);
    }

    // イメージファイル名.
    public string imageName
    {
        // IDs are padded to three digits, so 7 gives "studio_007.png"; longer IDs such as 1234 are
        // not cut.
        get { return "studio_" + id.ToString().PadLeft(3, '0') + ".png"; }
    }

    public void SetStudioOne(Dictionary<string, object> i_studio)
    {
        // The indexer reads require every key except play_count, which falls back to 0; a missing
        // key throws KeyNotFoundException.
        id = Utility.changeIntItem(i_studio["studio_id"]);
        name = Utility.changeStringItem(i_studio["studio_name"]);
        stage_soul = Utility.changeIntItem(i_studio["soul"]);
        track_number = Utility.changeIntItem(i_studio["truck_number"]);
        stage_difficult = Utility.changeIntItem(i_studio["studio_difficulty_rank"]);
        effectRank = Utility.changeIntItem(i_studio["studio_effect_rank"]);
        playCount = Utility.changeIntItem(i_studio, "play_count", 0);
        needSoundoll = Utility.changeIntItem(i_studio["studio_money"]);

        stage_type = StageInfoBase.STAGE_TYPE.TRAINING;
        bpm_file_path = string.Empty;
        music_id = 0;
        beat_speed = 1.0f;
        clearType = -1;
        clearPoint = 0;
    }
}
