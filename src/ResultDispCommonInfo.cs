/*
 * Fills the shared result header with difficulty stars, band name, jacket and music title for a
 * stage, plus extra item icons when the stage is cleared.
 */
using UnityEngine;

public class ResultDispCommonInfo : common_Controller {
	public string star_sprt_name_base = "story_star";

	public UISprite[] difficult_stars;
	public string[] difficult_sprit_name;

	public UILabel bandname;			//楽曲名
	public UILabel musicname;			//楽曲名

	public UISprite jacket;				//ジャケット
	public UISprite	difficult;			//難易度

	public Transform RankRoot;

	public quest_MakeExtraIcons extra_item;

	public void SetInformation(StageInfoBase i_stage, bool cleard, int i_band_id) {

		//難易度設定
		int difficultyID = MusicGradeData.GetDifficultyID(i_stage.track_number, i_stage.music_id);

		for (int i = 0; i < difficult_stars.Length;i++) {
			// Stars below the difficulty value are on and the rest are blank; e.g. difficulty 3
			// with five stars gives three "_on" and two "_blank" sprites.
			if(i< difficultyID) {
				difficult_stars[i].spriteName = star_sprt_name_base + "_on";
			} else {
				difficult_stars[i].spriteName = star_sprt_name_base + "_blank";
			}
		}

		Messages.DebugLog("BAND_ID:" + i_band_id);
		//楽曲情報
		bandname.text = BandData.bandList[i_band_id].name;

		jacket.spriteName = MusicData.musicList[i_stage.music_id].jacket_name;
		musicname.text = MusicData.musicList[i_stage.music_id].title;

		if (cleard) {
			extra_item.setActive (i_stage);
		}
	}
}
