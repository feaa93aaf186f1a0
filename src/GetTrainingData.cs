/*
 * Requests the player's training list from the server and hands the caller a dictionary of band
 * entries keyed by numeric band id. GetUserTrainingData stores the callback and starts the
 * request. On success the JSON object is turned into entries; on failure checkReTry is asked to
 * retry.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GetTrainingData : common_Controller
{
    System.Action<Dictionary<int, TrainingBandInfo>>  callbackTrainingData;

    public GetTrainingData()
    {
    }

    public void GetUserTrainingData(System.Action<Dictionary<int, TrainingBandInfo>> callbackTrainingData)
    {
        // The callback is kept in a field because the result arrives later through SuccessGetData,
        // so a second call before the reply replaces the earlier callback.
        this.callbackTrainingData = callbackTrainingData;

        GetData();
    }

    void GetData()
    {
        ConnectContainer connectJson = new ConnectContainer();
        connectJson.url = "http://api.example/1/TrainingNew/getTrainingList";
        connectJson.key_value.Add("user_id", UserData.id.ToString());
        connectJson.SuccessedCallBack = SuccessGetData;
        connectJson.MissedCallBack = MissedGetData;

        getJson(connectJson);
    }

    void SuccessGetData(object in_json)
    {
        Dictionary<int, TrainingBandInfo> getItems = new Dictionary<int, TrainingBandInfo>();
        int key = 0;

        Dictionary<string, object> json = in_json as Dictionary<string, object>;
        // A reply that is not a JSON object is treated as empty, so the callback still runs, with
        // an empty dictionary.
        foreach (var item in json ?? new Dictionary<string, object>())
        {
            Dictionary<string, object> bandData = item.Value as Dictionary<string, object>;
            TrainingBandInfo bandInfo = new TrainingBandInfo(bandData);
            // Every top-level key must be an integer string, e.g. "3" gives band_id 3. A
            // non-numeric key makes int.Parse throw, and keys that parse to the same number, such
            // as "3" and "03", make Add throw.
            key = int.Parse(item.Key);
            bandInfo.band_id = key;
            getItems.Add(bandInfo.band_id, bandInfo);
        }

        if (callbackTrainingData != null)
        {
            callbackTrainingData(getItems);
        }
    }


    void MissedGetData(object in_json)
    {
        checkReTry(0, 0f);
    }
}
