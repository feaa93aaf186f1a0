/*
 * Fills one area button with its name, text, NEW and cleared marks, and difficulty stars. When
 * pushed, it sends the stored area id back to the object given in setActive.
 */
using UnityEngine;

public class TourAreaMakeItem : MonoBehaviour
{
    private GameObject called_obj;
    public UILabel lbl_title_num;
    public UILabel lbl_title;
    public GameObject obj_new_flg;
    public GameObject obj_clear_flg;
    int area_id = 1;
    public UISprite[] difficult_stars;
    public string star_sprt_name_base = "story_star";

    void Start()
    {

    }

    void Update()
    {

    }

    public void setActive(AreaInfo i_area, GameObject i_obj)
    {
        this.called_obj = i_obj;
        this.area_id = i_area.id;
        // Appends 999999 minus the id, so a larger id gives a smaller suffix: id 5 appends 999994
        // and id 6 appends 999993.
        this.name = this.name + (999999 - i_area.id);
        
        setTexts( i_area );
    }

    void setTexts( AreaInfo i_area )
    {
        if (lbl_title_num != null)
        {
            lbl_title_num.text = i_area.tour_area_name;
        }
        if (lbl_title != null)
        {
            lbl_title.text = i_area.tour_area_text;
        }

        obj_new_flg.SetActive(i_area.isNew);
        obj_clear_flg.SetActive(i_area.isCleard);

        for (int i = 0; i < difficult_stars.Length; i++)
        {
            // The first tour_difficult() stars are lit and the rest are blank; difficulty 2 with
            // five stars gives two "_on" and three "_blank".
            if (i < i_area.tour_difficult())
            {
                difficult_stars[i].spriteName = star_sprt_name_base + "_on";
            }
            else
            {
                difficult_stars[i].spriteName = star_sprt_name_base + "_blank";
            }
        }
    }

    public void onPushChapter()
    {
        // The receiver needs an onPushDecideQuest method taking an int, and setActive must have
        // run so called_obj is set.
        called_obj.SendMessage("onPushDecideQuest", area_id);
    }
}
