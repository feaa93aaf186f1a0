/*
 * Builds one studio entry in a list. setActive renames the object by studio id for ordering,
 * stores the owning controller and fills the labels. It then shows the next and back arrows
 * according to whether the item is first or last. setInformation lights difficulty and effect-rank
 * stars up to each stored count.
 */
using UnityEngine;

public class training_Make_3_StudioItem : common_Controller {

	
	private StudioInfo mystudio;

	public UILabel lblStudioName;
	public UILabel lblNeesSoundoll;
	public UILabel lblNeedSoul;
	public UILabel lblPlayCount;
	public UISprite[] difficult_stars;
	public UISprite[] effectRank_stars;
	private training_Controller_3_StudioSel myController;
	public GameObject nextPointer;
	public GameObject backPointer;

	public string star_sprt_name_base = "story_star";	//星フォントの標準ネーム

	public void setActive(StudioInfo i_studio, training_Controller_3_StudioSel controller, bool isFirst, bool isLast)
	{
		// Set top of the list.
		int order = (9999 - i_studio.id);
		// Id 12 gives 9987, and id 9990 gives "9", padded to "0009". Higher ids therefore sort
		// first among four-digit suffixes.
		this.gameObject.name = this.gameObject.name + order.ToString().PadLeft(4, '0');
		myController = controller;
		setInformation(i_studio);
		
		// With a single item both arrows are hidden. A first item shows only next, a last item
		// only back, and middle items show both.
		if(isFirst && isLast){
			nextPointer.SetActive(false);
			backPointer.SetActive(false);
		} else if(!isFirst && !isLast){
			nextPointer.SetActive(true);
			backPointer.SetActive(true);
		} else if(isFirst){
			nextPointer.SetActive(true);
			backPointer.SetActive(false);
		} else if(isLast){
			nextPointer.SetActive(false);
			backPointer.SetActive(true);
		}
	}
	
	public void setInformation(StudioInfo i_studio){
		mystudio = i_studio;
		lblStudioName.text = mystudio.name;
		lblNeedSoul.text = mystudio.stage_soul.ToString();
		lblPlayCount.text = mystudio.playCount.ToString();
		// With 5 stars and stage_difficult 3, stars 0 to 2 get "_on" and 3 to 4 get "_blank". A
		// count above the array length lights them all.
		for(int i = 0; i < difficult_stars.Length; i++)
		{
			if(i < mystudio.stage_difficult)
			{
				difficult_stars[i].spriteName = star_sprt_name_base + "_on";
			}
			else
			{
				difficult_stars[i].spriteName = star_sprt_name_base + "_blank";
			}
		}
		for(int i = 0; i < effectRank_stars.Length; i++)
		{
			if(i < mystudio.effectRank)
			{
				effectRank_stars[i].spriteName = star_sprt_name_base + "_on";
			}
			else
			{
				effectRank_stars[i].spriteName = star_sprt_name_base + "_blank";
			}
		}
	}

	private void onPushDecide()
	{
	}
}
