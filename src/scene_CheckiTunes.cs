/*
 * Looks up not-yet-bought shop songs in the music library through Binding.GetMusicWithAllKeys,
 * reports the ids it finds to the server with purchase_flg 1, and sends musicCheckEnd to the
 * calling object when done. setActive stores the caller and drops bought entries, checkiTunes
 * looks up each song, and sendiTunesAPI joins the ids and posts them. called_obj must be set
 * before checkiTunes runs, because both of its outcomes send it a message.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class scene_CheckiTunes : common_Controller {

	System.DateTime checkTime;
	public bool checkFlg = false;

    GameObject called_obj;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void setActive(ShopMusicInfo[] chkmusics,GameObject obj){

        Messages.DebugLog("Music_Check_start");

        called_obj = obj;


        List<ShopMusicInfo> list = new List<ShopMusicInfo>();

        foreach(ShopMusicInfo info in chkmusics)
        {

            if(info.buy_flg == false)
                list.Add(info);

        }

        checkiTunes(list.ToArray());
    }

	//-------------------------------------------------
	// iTunesライブラリから指定した楽曲が再生出来ることをチェック
	//-------------------------------------------------
	public void checkiTunes(ShopMusicInfo[] chkmusics){

        Messages.DebugLog("start");
		List<int> lid = new List<int>();
		
		foreach(ShopMusicInfo music in chkmusics)
		{
			// A song counts only when artist, album, title and track number all match in one
			// lookup; ids of songs that fail the lookup are left out without any message.
			bool result = Binding.GetMusicWithAllKeys(
				music.key_artist,
				music.key_album,
				music.key_title,
				music.key_track_num);
			
			if(result)
			{
                Messages.DebugLog("chk_OK" + ":" + music.id + ":" + music.title);
				lid.Add(music.id);
			}
		}
        Messages.DebugLog("checkend");

        // With no matches, no request is sent and the caller gets musicCheckEnd at once.
        if(lid.Count > 0)
        	sendiTunesAPI(lid);
        else
        	called_obj.SendMessage("musicCheckEnd");
	}

    void sendiTunesAPI(List<int> ids){


        string ids_str = string.Empty;
        // ids is never empty here because checkiTunes calls this only when lid.Count > 0; for
        // example, ids 5, 12 and 40 give "5,12,40".
        ids_str = ids[0].ToString();

        for (int i=1; i<ids.Count; i++)
        {
            ids_str = ids_str +","+ids[i];
        }

        Messages.DebugLog(ids_str);

        ConnectContainer cc = new ConnectContainer();
        cc.url = serverConfig.home_dir + "music/receiveShopIncentive";
        cc.key_value.Add("user_id",UserData.id.ToString());
        cc.key_value.Add("music_ids",ids_str);
        cc.key_value.Add("purchase_flg","1");
        updData(cc);


        // musicCheckEnd goes out as soon as updData returns, without waiting for the response
        // handlers.
        called_obj.SendMessage("musicCheckEnd");

    }

    public override void successUpdate(object i_json)
    {
        popOKWindow("iTunesで楽曲を購入したおまけとしてメロディシアンが付与されました。\nメールを確認してください。");
    }

    public override void recvOK_Message()
    {
        called_obj.SendMessage("musicCheckEnd");
    }
    
    public override void missedUpdate(object i_json)
    {       

        int result;
		result = Utility.changeIntItem((i_json as Dictionary<string, object>)["result"]);
		
		// A result of -3 shows no window; any other code shows the poor-signal message.
		if (result != -3) {
			popErrorWindow ("電波状況が良くないようです。\nもう一度お試し下さい。\n◆注意◆\n表示上電波があっても場所によっては繋がりづらい場所があります。");
		}      
    }

}
