/*
 * Fills a boss panel from BossData. The three-argument setActive first toggles the HARD or EX_HARD
 * marker and the HP colour for difficulty 1 or 2, then delegates to the two-argument form. That
 * form sets HP, name, attribute sprite and requests the boss image. The image arrives
 * asynchronously in setImageData.
 */
using UnityEngine;

public class Event_MakeBossInfo : common_Controller {
	
	private BossInfo myboss;
	private GameObject called_obj;
	
	//Auto Crear
	public UILabel boss_hp;
	public UILabel boss_name;
	public UITexture boss_img;
	public UISprite boss_attr;
	public GameObject obj_hard;
	public GameObject obj_ex_hard;
	public Color color_hard;
	public Color color_ex_hard;
	
	public void setActive(int difficult,int i_boss_id,GameObject obj){
		// Any difficulty other than 1 or 2 leaves both markers and the HP colour untouched.
		if ( difficult == 1 )
		{
			obj_hard.SetActive(true);
			obj_ex_hard.SetActive(false);
			boss_hp.color = color_hard;
		}else if ( difficult == 2 ){
			obj_hard.SetActive(false);
			obj_ex_hard.SetActive(true);
			boss_hp.color = color_ex_hard;
		}
		setActive(i_boss_id,obj);
	}

	public void setActive(int i_boss_id,GameObject obj){
		myboss = BossData.bossList[i_boss_id];
		called_obj = obj;
		
		// The displayed HP is ten times the stored value with thousands separators. For example,
		// hp 12345 is shown as "HP:123,450".
		boss_hp.text = "HP:" + string.Format("{0:#,0}", myboss.hp * 10);
		boss_name.text = myboss.name;
		if ( boss_attr != null ){	// 支障のない限り一時対処
			boss_attr.spriteName = masterInfo.getElement_Image(myboss.zokusei_id);
		}

		if ( boss_img != null ) {// 支障のない限り一時対処
			// The request is made only when a texture widget is assigned, which is the same widget
			// that setImageData writes to.
			getImageData( myboss.getImageFolder(), myboss.getImageName()+".png" ,myboss.version_id);
		}
	}
	
	public override void setImageData(Texture2D img){
			boss_img.mainTexture = img;
	}
	
	
}
