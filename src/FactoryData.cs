/*
 * Turns factory payloads from AppData into lookup structures. FactoryCompleteRewardData reads
 * completion counts and a reward list. FactoryData's constructor builds recipes keyed by
 * factory_item_id and an optional next point reward, then reads completion rewards and user
 * materials. Update refreshes only recipes that already exist, rebuilds the point rewards just
 * received and updates the next point reward, then refreshes completion rewards and materials
 * again. Keys missing from a payload leave earlier values in place, except for the material list,
 * which is always cleared.
 */
using System.Collections.Generic;

public class FactoryCompleteRewardData
{
    public int comp_state { get; private set; }
    public int user_total_count { get; private set; }
    public int target_total_count { get; private set; }

    public List<FactoryRewardItemData> itemList { get; private set; }

    public FactoryCompleteRewardData(AppData in_data)
    {
        // A missing key leaves the matching count at 0.
        if (in_data.ContainsKey("comp_state"))          comp_state = (int)in_data["comp_state"];
        if (in_data.ContainsKey("user_total_count"))    user_total_count = (int)in_data["user_total_count"];
        if (in_data.ContainsKey("target_total_count"))  target_total_count = (int)in_data["target_total_count"];

        // itemList is never null. It stays empty when comp_reward_list is absent.
        itemList = new List<FactoryRewardItemData>();
        if (in_data.ContainsKey("comp_reward_list"))
        {
            // Only the values of the pairs are used, and each one is parsed as an AppData reward
            // entry.
            foreach (KeyValuePair<object, object> pair in in_data["comp_reward_list"])
            {
                itemList.Add(new FactoryRewardItemData(pair.Value as AppData));
            }
        }
    }
}

public class FactoryData
{
    public Dictionary<int, FactoryRecipeData> recipeHash { get; private set; }
    public FactoryCompleteRewardData completeReward { get; private set; }
	public FactoryEventRewardData eventRewardData;	// Factoryのメンバ
    public List<FactoryMaterialItemData> userMaterialList { get; private set; }
	
	/// <summary>
	/// This stays null until a payload with a non-null point_data arrives. After that it holds only
	/// the rewards from the latest one.
	/// </summary>
	public List<RewardInfo> getEventRewardList;	// 今回あげたポイントで入手した称号

    public FactoryData(AppData in_data)
    {
        recipeHash = new Dictionary<int, FactoryRecipeData>();
		userMaterialList = new List<FactoryMaterialItemData>();
		
		if(in_data.ContainsKey("factory_item_list"))
		{
			foreach (KeyValuePair<object,object> pair in in_data["factory_item_list"])
			{
				FactoryRecipeData data = new FactoryRecipeData(pair.Value as AppData);
				// Dictionary.Add throws on a duplicate factory_item_id, so every recipe id in one
				// payload has to be distinct.
				recipeHash.Add(data.factory_item_id, data);
			}
		}

		if(in_data.ContainsKey("next_point_gift"))
		{
            // With no next_point_gift key, eventRewardData stays null until a later point_data
            // supplies it.
            eventRewardData = new FactoryEventRewardData(in_data["next_point_gift"]);
		}

        // These run after the recipes are built, and UpdateCompleteRewardData can also fill
        // getEventRewardList from point_data.
        UpdateCompleteRewardData(in_data);
        UpdateUserMaterialData(in_data);
    }

    /// <summary>
    /// 素材作成リストと報酬情報を更新する
    /// </summary>
    /// <param name="in_data"></param>
    public void Update(AppData in_data)
    {
		if(in_data.ContainsKey("factory_item_list"))
		{
			foreach (KeyValuePair<object, object> pair in in_data["factory_item_list"])
			{
				FactoryRecipeData data = new FactoryRecipeData(pair.Value as AppData);
                // Ids not already in recipeHash are skipped, so Update replaces existing recipes
                // but never adds new ones.
                if (recipeHash.ContainsKey(data.factory_item_id))
                {
				    recipeHash[data.factory_item_id] = data;
                }
			}
		}
		
		// 報酬取得履歴を消去
		if(in_data.ContainsKey("point_data") && !in_data["point_data"].isNull){
			AppData point_data = in_data["point_data"];
			
			// Nullだったらリストを作る
			if(getEventRewardList == null){
				// The existing list is cleared and reused rather than replaced, so earlier
				// contents never carry over.
				getEventRewardList = new List<RewardInfo>();
			}else{
				getEventRewardList.Clear();
			}
			
			if( point_data.ContainsKey("point_gift") && !point_data["point_gift"].isNull ){
				// An empty point_gift leaves the list empty after the clear.
				if( point_data["point_gift"].Count > 0 ){
					foreach( AppData ad in point_data["point_gift"]){
						RewardInfo rewardInfo = new RewardInfo(ad);
						getEventRewardList.Add( rewardInfo );
					}
				}
			}
			
			if(point_data.ContainsKey("next_point_gift") && !point_data["next_point_gift"].isNull){
				// NullだったらFactoryEventRewardDataを作る
				if(eventRewardData == null){
					eventRewardData = new FactoryEventRewardData(point_data["next_point_gift"]);
				}else{
					// An existing eventRewardData keeps the same instance and is refreshed through
					// SetFactoryEventRewardData.
					eventRewardData.SetFactoryEventRewardData(point_data["next_point_gift"]);
				}
			}
		}

        // UpdateCompleteRewardData repeats the point_data handling, so getEventRewardList is
        // cleared and refilled from the same data before Update returns.
        UpdateCompleteRewardData(in_data);
        UpdateUserMaterialData(in_data);
    }

    public void UpdateCompleteRewardData(AppData in_data)
    {
        if (in_data.ContainsKey("comp_data"))
        {
            // Without comp_data, the previous completeReward is kept unchanged.
            completeReward = new FactoryCompleteRewardData(in_data["comp_data"]);
        }

        if (in_data.ContainsKey("point_data") && !in_data["point_data"].isNull)
        {
            AppData point_data = in_data["point_data"];

            // Nullだったらリストを作る
            if (getEventRewardList == null)
            {
                getEventRewardList = new List<RewardInfo>();
            }
            else
            {
                getEventRewardList.Clear();
            }

            if (point_data.ContainsKey("point_gift") && !point_data["point_gift"].isNull)
            {
                if (point_data["point_gift"].Count > 0)
                {
                    foreach (AppData ad in point_data["point_gift"])
                    {
                        RewardInfo rewardInfo = new RewardInfo(ad);
                        getEventRewardList.Add(rewardInfo);
                    }
                }
            }

            if (point_data.ContainsKey("next_point_gift") && !point_data["next_point_gift"].isNull)
            {
                // NullだったらFactoryEventRewardDataを作る
                if (eventRewardData == null)
                {
                    eventRewardData = new FactoryEventRewardData(point_data["next_point_gift"]);
                }
                else
                {
                    eventRewardData.SetFactoryEventRewardData(point_data["next_point_gift"]);
                }
            }
        }
    }

    public void UpdateUserMaterialData(AppData in_data)
    {
        // The list is cleared even when user_material_list is absent, so such a payload leaves it
        // empty.
        userMaterialList.Clear();

        if (in_data.ContainsKey("user_material_list"))
        {
            foreach (KeyValuePair<object, object> pair in in_data["user_material_list"])
            {
                userMaterialList.Add(new FactoryMaterialItemData(pair.Value as AppData));
            }
        }
    }
}
