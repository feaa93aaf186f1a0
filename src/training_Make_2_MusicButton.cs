/*
 * Drives one music entry button. setActive stores the MusicInfo and the calling object, renames
 * the button for ordering, sets title and jacket, and hides the story button. A press passes the
 * MusicInfo back to the caller.
 */
using UnityEngine;



public class training_Make_2_MusicButton : MonoBehaviour
{
	private MusicInfo mymusic;
	private GameObject called_obj;
	
	public UISprite jacket_sprt;	//楽曲画像
	public UILabel lbl_music_title;	//楽曲名
	public GameObject obj_new_flg;	//Newフラグ表示用Obj
	public GameObject obj_clear_flg;	//挑戦完了フラグ表示用Obj
	public GameObject show_story_button;
	
	public UISprite[] difficult_stars;	//難易度表示用星画像
	public string star_sprt_name_base = "story_star";	//星フォントの標準ネーム
	
    public quest_MakeExtraIcons extra_Info;			//おすすめ度を出さす時にここに情報を入れる予定
	
	void Start ()
	{
	}
	
	void Update ()
	{
	}
	
	//セット
	public void setActive(MusicInfo i_music, GameObject i_obj)
	{
		mymusic = i_music;
		called_obj = i_obj;
		
		// Id 5 gives suffix 999994 and id 12 gives 999987, so higher ids sort earlier by name
		// while ids stay below 900000.
		gameObject.name = gameObject.name + (999999 - mymusic.id);	//指定されたIDの順に並ばないと困るから
		
		//ラベル入れてみる
		setTexts(i_music);
	}
	
	//各種ステータスを反映
	void setTexts(MusicInfo i_music)
	{
		if(lbl_music_title != null)		//楽曲名
		{
				lbl_music_title.text = i_music.title;
			
		}

        jacket_sprt.spriteName = i_music.jacket_name;
		
		
		show_story_button.SetActive(false);
	}

	public void onPushChapter()
	{
		// The caller receives the whole MusicInfo in its onPushDecideQuest.
		called_obj.SendMessage("onPushDecideQuest",mymusic);
	}

	public void onPushShowStory()
	{
	}
}
