/*
 * Makes a one-shot request: GetToken posts the current user id to the given URL and keeps the
 * callback. When a response arrives the callback runs and the component destroys its own
 * GameObject, so each request needs a fresh instance.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class SendGachaToken : common_Controller
{
    Action callbackGetGachaToken;

    public void GetToken(string url, Action callback)
    {
        this.callbackGetGachaToken = callback;

        var cont = new ConnectContainer();

        cont.url = url;
        
        cont.key_value.Add("user_id", UserData.id);
              
        getJson(cont);
    }

    public override void setJsonData(object i_json)
    {
        var getData = i_json as Dictionary<string, object>;

        Messages.DebugLog("=========GET_TOKEN=======");
        
        callbackGetGachaToken();

        Destroy(this.gameObject);
    }

    public override void recvConnectError()
    {
        checkReTry(0, 0);
    }
}
