/*
 * Requests the user's deck list, stores it through DeckData.setDeckList and then runs the optional
 * callback. The overload that takes a callback stores it in EndCallBack before sending; the
 * parameterless overload keeps whatever callback was set earlier.
 */
using System.Collections.Generic;
using UnityEngine;

public class scene_Controller_getDeckData : common_Controller {

	System.Action EndCallBack;
	
	
	void Update() {
		tsusinCheck();
	}

    //通信系****************************************


    public void getDeckData(System.Action callback){


        EndCallBack = callback;

        getDeckData();
    }

    public void getDeckData(){

        ConnectContainer cc = new ConnectContainer();
        cc.url = serverConfig.home_dir + "CardDeck/getDeckList";
        cc.key_value.Add("user_id",UserData.id.ToString());

        getJson(cc);

    }

    public override void recvConnectError()
    {       
        base.recvConnectError();
    }

    //*************************************************
    public override void setJsonData(object i_json){

        DeckData.setDeckList(i_json as Dictionary<string,object>);
		
		// The callback is skipped when it was never set.
		if(EndCallBack!=null)
			EndCallBack();
    }


}
