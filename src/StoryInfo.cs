/*
 * Holds the data for one story step: the text, image and background paths, and two characters with
 * the number of the one who is talking. StoryChara finds its band from a character-to-band map,
 * treating unmapped characters as the navigator, and builds its portrait file name.
 */
using System.Collections.Generic;

public class StoryInfo
{
    public int play_num;
    public string text = string.Empty;
    public string image_url = string.Empty;
    public string backGround_url = string.Empty;

    public StoryChara chara1;
    public StoryChara chara2;
    public int talking_chara;
    public int text_type;
}

public class StoryChara
{
    public int chara_id;
    public int band_id;
    public int chara_mask;
    public int before_chara_id;
    public int before_chara_mask;

    public const string image_path = "Images/CharaStory/";
    public const int NAVI_BAND = 9999;

    public void SetBandId(Dictionary<int, int> dictCharaBand)
    {
        if (dictCharaBand.ContainsKey(this.chara_id)) {
            this.band_id = dictCharaBand[this.chara_id];
        } else {
            // Any character missing from the map gets NAVI_BAND, which is what makes isNaviChara
            // true.
            this.band_id = NAVI_BAND;
        }
    }

    public bool isNaviChara
    {
        get {
            return band_id == NAVI_BAND;
        }
    }

    public string getImageName()
    {
        // For example, chara_id 7 gives "story_chara_0007.png".
        return "story_chara_" + chara_id.ToString().PadLeft(4, '0') + ".png";
    }
}
