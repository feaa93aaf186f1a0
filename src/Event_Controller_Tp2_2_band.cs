/*
 * Shows the band choice for a daily event at a selected difficulty. setActive shows the boss of
 * the normal stage for difficulty 1 or of the extra stage for 2, then opens the All tab. Each tab
 * destroys the current logos and rebuilds them filtered by attribute. Pressing a logo goes to
 * music selection if the band is open, and otherwise starts enrollment, whose callback then goes
 * on to music selection. The back button recreates the difficulty screen with the same weekStr and
 * event.
 */
using UnityEngine;
using System.Collections.Generic;

public class Event_Controller_Tp2_2_band : common_Controller {

	private EventInfo_Daily myevent;
	private int selDifficult;
	
	//Auto Crear
	public string weekStr;
	public Transform t_TabParent;
	public Transform t_LogoParent;
	public Event_MakeBossInfo bossinfo;
	
	/// <summary>
	/// CNST_ALL (0) matches every band, and the other values are compared with each band's
	/// zokusei_id.
	/// </summary>
	private const int CNST_ALL   = 0;
	private const int CNST_FIRE  = 1;
	private const int CNST_WATER = 2;
	private const int CNST_WOOD  = 3;
	private const int CNST_LIGHT = 4;
	private const int CNST_DARK  = 5;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		checkEnd();
	}
	
	public void setActive(int i_difficult,EventInfo_Daily i_ev){
		
		header_title = weekStr + "曜日イベント";
		callBackButton();
		
		selDifficult = i_difficult;
		myevent = i_ev;
		
		// Only difficulties 1 and 2 are handled, and any other value leaves the boss panel as it
		// was.
		if ( selDifficult == 1 )
		{
			bossinfo.setActive( selDifficult,myevent.stage.boss_id,gameObject );
		}else if ( selDifficult == 2 ){
			bossinfo.setActive( selDifficult,myevent.ex_stage.boss_id,gameObject );
		}
		
		onPushTab_All();
	}
	
	private void makeBandLogo(int i_zokusei){
		
		foreach(KeyValuePair<int,BandInfo> kvp2 in BandData.bandList){
			BandInfo band = kvp2.Value;
			// Example: with i_zokusei 2, only bands whose zokusei_id is 2 pass this test, and
			// among them only those with disp_flg set get a logo.
			if ( i_zokusei == 0 || i_zokusei == band.zokusei_id )
			{
				if ( band.disp_flg )
				{
					InstantiateObjects("Prefabs/8_EventItems/","BandLogo",t_LogoParent.gameObject);
					// Configured logos rename themselves with a four-digit id suffix, so this
					// lookup by the plain prefab name reaches the one just created.
					t_LogoParent.Find("BandLogo").GetComponent<Event_MakeBandLogo>().setActivE( band,gameObject);
				}
			}
		}
		
		// The grid is laid out right after all logos are added, with no delay.
		t_LogoParent.GetComponent<UIGrid>().Reposition();
	}
	
	public void onPushBandLogo(BandInfo i_band){
		
		Messages.DebugLog("onPushBandLogo");
		// Openness is read from the BandData entry with the same id, not from the passed object.
		if ( BandData.bandList[i_band.id].open_flg ){
			execPushBand(i_band);
		}else{
			enrollBand( i_band );
		}
	}
	
	private void execPushBand(BandInfo i_band){
		InstantiateObjects("Prefabs/8_EventItems/","823_Event_Music_Sel",transform.parent.gameObject);
		transform.parent.Find("823_Event_Music_Sel").GetComponent<Event_Controller_Tp2_3_music>().weekStr = weekStr;
		transform.parent.Find("823_Event_Music_Sel").GetComponent<Event_Controller_Tp2_3_music>().setActive(selDifficult,i_band,myevent);
		onMoveItems_StartMove(transform.parent.Find("823_Event_Music_Sel").gameObject,gameObject);
		endFlg = true;
	}
	
	public void onPushTab_All()
	{
		// Old logos are destroyed first. Otherwise each tab press would add a second set to the
		// grid.
		DestroyAllChildren(t_LogoParent);
		makeBandLogo(CNST_ALL);
		Tab_Setting( t_TabParent.Find("tabButton_All") );
	}
	public void onPushTab_Fire()
	{
		DestroyAllChildren(t_LogoParent);
		makeBandLogo(CNST_FIRE);
		Tab_Setting( t_TabParent.Find("tabButton_Fire") );
	}
	public void onPushTab_Water()
	{
		DestroyAllChildren(t_LogoParent);
		makeBandLogo(CNST_WATER);
		Tab_Setting( t_TabParent.Find("tabButton_Water") );
	}
	public void onPushTab_Wood()
	{
		DestroyAllChildren(t_LogoParent);
		makeBandLogo(CNST_WOOD);
		Tab_Setting( t_TabParent.Find("tabButton_Wood") );
	}
	public void onPushTab_Light()
	{
		DestroyAllChildren(t_LogoParent);
		makeBandLogo(CNST_LIGHT);
		Tab_Setting( t_TabParent.Find("tabButton_Light") );
	}
	public void onPushTab_Dark()
	{
		DestroyAllChildren(t_LogoParent);
		makeBandLogo(CNST_DARK);
		Tab_Setting( t_TabParent.Find("tabButton_Dark") );
	}
	
	private void Tab_Setting(Transform pushTab){
		//上部画像更新
		
		
		string spr_name = "tab_b";
		// Every tab is first set to the "tab_b" sprite, on both the button and its Background
		// child, and then only the pressed tab is switched to "tab_a".
		for(int i = 0; i < t_TabParent.childCount; i ++){
			gameConfig.setButtonSprite( t_TabParent.GetChild(i).gameObject , spr_name);
			t_TabParent.GetChild(i).Find("Background").GetComponent<UISprite>().spriteName = spr_name;
		}
		
		spr_name = "tab_a";
		gameConfig.setButtonSprite( pushTab.gameObject ,spr_name );
		pushTab.Find("Background").GetComponent<UISprite>().spriteName = spr_name;
		
	}
	
	
	public void onPushBackButton()
	{
		InstantiateObjects("Prefabs/8_EventItems/","821_Event_Rare_Difficult",transform.parent.gameObject);
		transform.parent.Find("821_Event_Rare_Difficult").GetComponent<Event_Controller_Tp2_1_difficult>().weekStr = weekStr;
		// The previous screen is rebuilt from scratch and handed the same event, so its boss
		// panels are filled again.
		transform.parent.Find("821_Event_Rare_Difficult").GetComponent<Event_Controller_Tp2_1_difficult>().setActive(myevent);
		
		onMoveItems_EndMove(transform.parent.Find("821_Event_Rare_Difficult").gameObject,gameObject);
		
		endFlg = true;
	}
	
	
	
	
	
	private void enrollBand( BandInfo i_band ){
		// Outside endTutorialMode, pressing a closed band does nothing.
		if( gameConfig.endTutorialMode ){
			InstantiateObjects("Prefabs/D_ConnectObjects/", "00_EnrollBand", gameObject );
			// The enrollment object is created under this screen and is given endEnrollBand as the
			// callback for when it finishes.
			transform.Find("00_EnrollBand").GetComponent<quest_EnrollBandInfo>().setActive( i_band.id, endEnrollBand );
		}
	}
	private void endEnrollBand( int i_band_id ){
		// The band is looked up again by id, so execPushBand receives the BandData entry.
		execPushBand( BandData.bandList[ i_band_id ] );
	}
	
}
