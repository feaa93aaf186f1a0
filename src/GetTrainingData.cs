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

        Dictionary<string, object> i_item = in_json as Dictionary<string, object>;
        foreach (var item in i_item ?? new Dictionary<string, object>())
        {
            Dictionary<string, object> i_band = item.Value as Dictionary<string, object>;
            TrainingBandInfo i_bandInfo = new TrainingBandInfo(i_band);
            key = int.Parse(item.Key);
            i_bandInfo.band_id = key;
            getItems.Add(i_bandInfo.band_id, i_bandInfo);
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
