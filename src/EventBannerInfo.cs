/*
 * Holds one event banner read from a server dictionary: ids, jump parameter, image URL, start and
 * end times, version, sort order and background colours. SetEventBannerInfoOne fills the fields
 * and rebuilds the event type list and the two stage colours. IsEventEnd compares end_date with
 * the local clock shifted by UserData.seaver_date_diff. GetEventTypeBgStageColor maps an event
 * type to the stage colour at the same position in event_type_ids, and GetFilePath builds the
 * image folder for an event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


//-------------------------------------------------------------
// バナーイベント情報
//-------------------------------------------------------------
public class EventBannerInfo
{	
	public int event_banner_id;			// バナーID
	public int event_id;				// イベントID
    public List<int> event_type_ids;         // イベントの種別ID
	public int page_id;					// パネル
	public string param = string.Empty;					// 飛び先パラメータ
	public string img_url = string.Empty;				// URL
	public string start_date = string.Empty;				// 開始日時
	public string end_date = string.Empty;				// 終了日時
    
    public float		version_id;		// valueの何版目か？
    public int			archive_sort_id;//イベント出力一覧順選別ID
	
	//各画面の色指定
	public Color		bgMainColor;
	public Color		bgSubColor;
    /// <summary>
    /// Set only by SetEventBannerInfoOne, holding two entries when color_info is present; indexed
    /// in step with event_type_ids.
    /// </summary>
    List<Color>         bgStageColor;           //ステージ背景の指定 

	/// <summary>
	/// Defaults for a banner with no data; bgStageColor stays null, so GetEventTypeBgStageColor
	/// returns white.
	/// </summary>
	public EventBannerInfo()
	{ 
		event_banner_id = 0;
		event_id = 0;
        event_type_ids = new List<int>();
		page_id = 0;
		param   = string.Empty;
		img_url = string.Empty;
		start_date = string.Empty;
		end_date = string.Empty;
        
        version_id = 0;
        archive_sort_id = 0;
        bgMainColor = new Color();
        bgSubColor = new Color();
	}

	/// <summary>
	/// When color_info is absent, bgMainColor and bgSubColor keep Color's default of all zero.
	/// </summary>
	public EventBannerInfo( Dictionary<string,object> i_ev_banner )
	{ 
		SetEventBannerInfoOne( i_ev_banner );
	}
	
	
	public bool IsEventEnd() 
	{ 
		DateTime _now 	 = DateTime.Now.Add( UserData.seaver_date_diff );
        DateTime endDate = DateTime.MinValue;
        // TryParse leaves endDate at DateTime.MinValue when end_date is empty or unparseable, so
        // such a banner always counts as ended.
        DateTime.TryParse( this.end_date, out endDate );
        
		// Counts as ended from the end time itself onwards.
		if ( _now.Ticks >= endDate.Ticks ) {
			return true;
		}
		
		return false;
	}
	
	public string GetFilePath()
	{ 
		// Zero-pads the id to three digits: event 7 gives Images/Event/Event007/, while 1234 keeps
		// all four digits.
		return "Images/Event/Event" + event_id.ToString().PadLeft( 3, '0' ) + "/";
	}
    
    /// <summary>
    /// Same path as the instance method, for an event id with no banner object.
    /// </summary>
    static public string GetFilePath( int in_eventId )
    { 
        return "Images/Event/Event" + in_eventId.ToString().PadLeft( 3, '0' ) + "/";
    }
    
    
    //バナーの情報(辞書)を、バナーのクラスに代入
	public void SetEventBannerInfoOne( Dictionary<string,object> i_ev_banner )
	{ 
		// These keys use the dictionary indexer, so a missing key throws KeyNotFoundException;
		// event_types and the colour keys fall back to defaults instead.
		event_banner_id = Utility.changeIntItem( i_ev_banner["event_banner_id"] );
		event_id		= Utility.changeIntItem( i_ev_banner["event_id"] );
		page_id 		= Utility.changeIntItem( i_ev_banner["page_id"] );
		param 			= Utility.changeStringItem( i_ev_banner["param"] );
		img_url 		= Utility.changeStringItem( i_ev_banner["img_url"] );
		start_date 		= Utility.changeStringItem( i_ev_banner["start_date"] );
		end_date 		= Utility.changeStringItem( i_ev_banner["end_date"] );

		version_id 			= Utility.changeFloatItem( i_ev_banner["version_id"] );
		archive_sort_id 	= Utility.changeIntItem( i_ev_banner["archive_sort_id"] );

        //種別を取得	複数のときは , でsplitする
        string eventTypesText = Utility.changeStringItem(i_ev_banner, "event_types", string.Empty);
        // Empty pieces are skipped, so an empty string gives no types and "3,,5" gives [3, 5]; a
        // non-numeric piece makes int.Parse throw.
        string[] eventTypes = eventTypesText.Split( ',' );
        event_type_ids = new List<int>();
        foreach ( string num in eventTypes ) {
            if ( string.IsNullOrEmpty( num ) ) continue;
            event_type_ids.Add( int.Parse( num ) );
        }
        
        // Recreated on every call so colours from an earlier fill are dropped; it stays empty
        // without color_info.
        bgStageColor = new List<Color>();
        if (i_ev_banner.ContainsKey("color_info")) 
        {
            Dictionary<string, object> colors = i_ev_banner["color_info"] as Dictionary<string, object>;

            // Server values run 0 to 255; multiplying by 1/255 maps 255 to 1.0 and 128 to about
            // 0.5, with alpha fixed at 1.
            const float col = 1f / 255f;
            int r = Utility.changeIntItem(colors, "bg_main_color_r", 0);
            int g = Utility.changeIntItem(colors, "bg_main_color_g", 0);
            int b = Utility.changeIntItem(colors, "bg_main_color_b", 0);
            int sr = Utility.changeIntItem(colors, "bg_sub_color_r", 0);
            int sg = Utility.changeIntItem(colors, "bg_sub_color_g", 0);
            int sb = Utility.changeIntItem(colors, "bg_sub_color_b", 0);
            bgMainColor = new Color(col * r, col * g, col * b, 1.0f);
            bgSubColor = new Color(col * sr, col * sg, col * sb, 1.0f);

            int bgr1 = Utility.changeIntItem(colors, "stage_bg_color1_r", 0);
            int bgg1 = Utility.changeIntItem(colors, "stage_bg_color1_g", 0);
            int bgb1 = Utility.changeIntItem(colors, "stage_bg_color1_b", 0);
            Color bgcolor1 = new Color(col * bgr1, col * bgg1, col * bgb1, 1.0f);
            bgStageColor.Add(bgcolor1);

            int bgr2 = Utility.changeIntItem(colors, "stage_bg_color2_r", 0);
            int bgg2 = Utility.changeIntItem(colors, "stage_bg_color2_g", 0);
            int bgb2 = Utility.changeIntItem(colors, "stage_bg_color2_b", 0);
            Color bgcolor2 = new Color(col * bgr2, col * bgg2, col * bgb2, 1.0f);
            bgStageColor.Add(bgcolor2);
        }
	}
    
    
    //種別に対応した色を取得する
    public Color GetEventTypeBgStageColor( int in_eventType )
    {
        Color result = Color.white;
        if( event_type_ids == null ) return result;
        // A type that is not listed, or a banner never filled from data, gives white.
        if (!event_type_ids.Contains(in_eventType)) return result;
        
        // The type's first position picks the colour: with types [3, 5], type 5 takes the second
        // stage colour; a type at position 2 or later has no colour and stays white.
        for ( int i = 0; i < event_type_ids.Count; i++ ) {
            if ( event_type_ids[i] == in_eventType ) {
                if( bgStageColor != null && bgStageColor.Count > i ) {
                    result = bgStageColor[i];
                    break;
                }
            }
        }

        return result;
    }
}
