/*
 * Holds one tour spot's id, name, text and flags, plus the dictionary of its areas. Both the
 * default and the id/name constructors go through Init, and the dictionary constructor goes
 * through SetInfo, which also calls Init first. Every field therefore starts from its default
 * before any values are set.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewTourSpotInfo
{
    public int      id          { get; private set; }
    public string   name        { get; private set; }
    public string   description { get; private set; }
    public bool     isNew       { get; private set; }
    public bool     isOpen      { get; private set; }
    public bool     isRelease   { get; private set; }

    //  このスポットに属しているエリア
    public Dictionary<int, NewTourAreaInfo> areaList;


    public NewTourSpotInfo()
    {
        Init();
    }

    public NewTourSpotInfo( int in_spotId, string in_spotName )
    {
        Init();
        this.id   = in_spotId;
        this.name = in_spotName;
    }
    
    public NewTourSpotInfo( Dictionary<string, object> in_data )
    {
        // SetInfo calls Init itself, so no separate Init call is needed here.
        SetInfo(in_data);
    }

    public  void    Init()
    {
        this.id          = 0;
        this.name        = string.Empty;
        this.description = string.Empty;
        this.isNew       = false;
        this.isOpen      = false;
        this.isRelease   = false;
        // Init replaces areaList with a new empty dictionary, so SetInfo also clears any areas
        // already added.
        this.areaList    = new Dictionary<int, NewTourAreaInfo>();
    }

    public  void    SetInfo( Dictionary<string, object> in_data )
    {
        Init();

        this.id          = Utility.changeIntItem(in_data,    "tour_spot_id",     0);
        this.name        = Utility.changeStringItem(in_data, "tour_spot_name",   string.Empty);
        this.description = Utility.changeStringItem(in_data, "tour_spot_text",   string.Empty);
        // Only the value 1 counts as released; a missing key reads as 0 and so as false.
        this.isRelease   = Utility.changeIntItem(in_data,    "release_flg",      0) == 1;

        //  オープンフラグとNEWフラグをユーザーデータから設定
        if (in_data.ContainsKey("user_data"))
        {
            Dictionary<string, object> user_data = in_data["user_data"] as Dictionary<string, object>;
            // If user_data is absent or not a dictionary, isOpen and isNew keep the false set by
            // Init.
            if (user_data != null)
            {
                this.isOpen = Utility.changeIntItem(user_data, "open_flg", 0) == 1;
                this.isNew  = Utility.changeIntItem(user_data, "new_flg",  0) == 1;
            }
        }
    }
}
