/*
 * Fills a band detail modal from BandData.bandList at the given index. setActive stores the
 * caller, plays the appear animation and colours the artist label yellow when the band has a URL.
 * It shows the real logo and name only for a user-owned band whose open_idx is non-zero, then
 * fills the stats, re-lays the table and fills the character list. Update polls checkEnd each
 * frame. onPushClick tells the caller "modal_end" and hides the modal.
 */
using UnityEngine;

//バンド情報モーダル制御クラス
public class quest_Controller_BandInfoModal : common_Controller
{
	public Transform t_grid;
	private GameObject called_obj;

	public quest_MakeCharaItems CharaItem;
	
	public UISprite band_logo;
	public UISprite element;

	public UILabel lbl_element;
	public UILabel lbl_Att;
	public UILabel lbl_Def;
    public UILabel lbl_Hp;
	public UILabel lbl_BandName;
	public UILabel lbl_Description;
	public UILabel lbl_ArtistLabel;
    
    /// <summary>
    /// Empty means the band has no link, and onPushBandName then does nothing.
    /// </summary>
    private string  open_url = string.Empty;

    /// <summary>
    /// Appended directly after the element name in lbl_element.
    /// </summary>
    public string zokusei = string.Empty;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		checkEnd();		//終了判定
	}
	
	/*モーダル設定*/
	//バンドモーダル用
	public void setActive(int i_band_id, GameObject i_obj)
	{
		called_obj = i_obj;
		
		onModal_Appear();	//呼び出し用アニメーションを行う
		open_url = BandData.bandList[i_band_id].artist_url;
		if(open_url.Length > 0)
		{
			lbl_ArtistLabel.color = Color.yellow;
		}
		else
		{
			lbl_ArtistLabel.color = Color.white;
		}

		// Bands not owned or with open_idx 0 show the "logo_lock" sprite and an empty name, while
		// the other fields are still filled.
		if(BandData.checkUserBand( i_band_id ) && BandData.bandList[i_band_id].open_idx != 0)
		{
			band_logo.spriteName = BandData.bandList[i_band_id].getLogoImage();
			lbl_BandName.text = BandData.bandList[i_band_id].name;
		}
		else
		{
			band_logo.spriteName = "logo_lock";
			lbl_BandName.text = string.Empty;
		}
		element.spriteName = masterInfo.getElement_Image(BandData.bandList[i_band_id].zokusei_id);
        lbl_element.text = masterInfo.getElement_Name( BandData.bandList[i_band_id].zokusei_id ) + zokusei;
		lbl_Description.text = BandData.bandList[i_band_id].profile;
		lbl_Att.text = BandData.bandList[i_band_id].soul.ToString();
        lbl_Hp.text = BandData.bandList[i_band_id].hp.ToString();
        lbl_ArtistLabel.text = BandData.bandList[i_band_id].artist_name;
        // Runs after the labels change so the table layout fits the new text sizes.
        t_grid.GetComponent<UITable>().Reposition();

        CharaItem.setActive(i_band_id, true);
	}
	
	void onPushClick()
	{
		// called_obj is only set by setActive, so that must run before a click.
		called_obj.SendMessage("modal_end");
		onModal_Hide();
		endFlg = true;
	}

    public void onPushBandName()
    {
        if(open_url.Length > 0)
        {
            Application.OpenURL(open_url);
        }
    }
}
