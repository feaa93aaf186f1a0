/*
 * Fills the song-info panel on the result screen with difficulty stars, band name, jacket, title
 * and a difficulty sprite. Boss stages also get boss details, and extra item icons appear only for
 * cleared stages. For a boss stage the image is parked off-screen while its texture is requested,
 * and setImageData moves it back and applies the texture when it arrives.
 */
using UnityEngine;

public class result_MakeMainInfo : common_Controller {

    /// <summary>
    /// Defaults to true, so calling setInformation directly shows extras unless setActive has
    /// already set this from a failed result.
    /// </summary>
    private bool ex_item_disp_flg = true;

    public UISprite[] difficult_stars;
    public string[] difficult_sprit_name;
    public string star_sprt_name_base = "story_star";

    public UISprite boss_attr;
    public Transform boss_image;
    Vector3 boss_org_pos;
	
	public UILabel bandname;
    public UILabel musicname;
    public UISprite jacket;
    public UISprite difficult;

    public quest_MakeExtraIcons extra_item;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    public void setActive(StageInfoBase i_stage,OtoStageResult result,int i_band_id)
    {
        // 表示設定
        ex_item_disp_flg = result.StageCleared;

        // 情報表示
        setInformation(i_stage, i_band_id);
    }

    public void setInformation(StageInfoBase i_stage,int i_band_id)
    {

        // 星の表示
        for (int i = 0; i < difficult_stars.Length; i++)
        {
            // Example: difficulty 3 with five star sprites gives three "story_star_on" and two
            // "story_star_blank".
            if (i < i_stage.stage_difficult)
            {
                difficult_stars[i].spriteName = star_sprt_name_base + "_on";
            }
            else
            {
                difficult_stars[i].spriteName = star_sprt_name_base + "_blank";
            }

        }
               

		// 曲名の表示
		bandname.text = BandData.bandList[i_band_id].name;
        jacket.spriteName = MusicData.musicList[i_stage.music_id].jacket_name;
        musicname.text = MusicData.musicList[i_stage.music_id].title;

        // stage_status is used as a 1-based index, so status 3 takes the third sprite name.
        difficult.spriteName = difficult_sprit_name[i_stage.stage_status-1];

        switch (i_stage.stage_status)
        {                
            case 3:
                setBossInfo(i_stage);
                break;
            default:
                break;
        }

        Messages.DebugLog("====SET_EXTRA_ITEM");
        // アイテム表示
        if (ex_item_disp_flg)
        {
            extra_item.setActive(i_stage);
        }

	}

    void setBossInfo(StageInfoBase i_stage)
    {
        BossInfo myinfo = BossData.bossList[i_stage.boss_id];

        boss_attr.spriteName = masterInfo.getElement_Image(myinfo.zokusei_id);
        // Saving the original position before moving the image to (-2000, -2000) lets setImageData
        // restore it.
        boss_org_pos = boss_image.localPosition;
        boss_image.localPosition = new Vector3(-2000, -2000);

        if (boss_image != null)
        {
            // The image is requested by folder, name with ".png" appended, and the boss's
            // version_id.
            getImageData(myinfo.getImageFolder(), myinfo.getImageName() + ".png", myinfo.version_id);
        }
    }

    public override void setImageData(Texture2D img)
    {
        Messages.DebugLog("GET_IMAGE");
        boss_image.localPosition = boss_org_pos;
        boss_image.renderer.material.mainTexture = img;
    }
}
