/*
 * Static caches for avatar editing. mst holds master data: item definitions, default sets,
 * categories, and shop and parts listings. user holds the player's owned items, per-item counts
 * and avatars. Each dictionary is created empty on first read and refilled by its DeSerializing
 * method; Release drops the references so the next read starts over. The closet reads user.item
 * and user.count and decrements counts after a sale, and AvatarEditItemShopData takes item names
 * from mst.item.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AvatarEditDataCache {

    //----------------------------
    //  マスターデータ
    //----------------------------
    public static class mst{
        /// <summary>
        /// Filled on first read from Cache.mst.avatarItem and reused until Release.
        /// </summary>
        private static Dictionary<int, MstAvatarItemData> _item = null;
        private static MstAvatarDefaultSetData _default_female;
        private static MstAvatarDefaultSetData _default_male;
        private static Dictionary<int, MstAvatarItemCategoryData> _category;
        private static Dictionary<int, AvatarEditItemShopData> _avaiable_item;
        private static Dictionary<int, AvatarEditItemShopData> _unavaiable_item;
        private static Dictionary<int, AvatarEditPartsItemData> _parts_avaiable_item;
        private static Dictionary<int, AvatarEditPartsItemData> _parts_unavaiable_item;
        
        /// <summary>
        /// The default female and male sets are not reset here, so they survive a Release.
        /// </summary>
        public static void Release(){
            _item = null;
            _category = null;
            _avaiable_item = null;
            _unavaiable_item = null;
            _parts_avaiable_item = null;
            _parts_unavaiable_item = null;
        }
        
        /// <summary>
        /// After a Release, the next read fetches Cache.mst.avatarItem again.
        /// </summary>
        public static Dictionary<int, MstAvatarItemData> item{
            get { 
                if (_item == null){ 
                    _item = Cache.mst.avatarItem;
                }
                return _item; 
            }
        }
        
        /// <summary>
        /// Stays null until DeSerializingFemaleDataJson finds a female key.
        /// </summary>
        public static MstAvatarDefaultSetData defaultFemale{ 
            get { 
                return _default_female; 
            }
        }

        public static MstAvatarDefaultSetData defaultMale{ 
            get { 
                return _default_male; 
            }
        }

        public static void DeSerializingFemaleDataJson(AppData in_json){
            // A missing key leaves the previous default set in place; the male method works the
            // same way.
            if (in_json.ContainsKey("female")) {
                _default_female = new MstAvatarDefaultSetData(in_json["female"]);
            }
        }

        public static void DeSerializingMaleDataJson(AppData in_json){
            if (in_json.ContainsKey("male")) {
                _default_male = new MstAvatarDefaultSetData(in_json["male"]);
            }
        }

        public static Dictionary<int, MstAvatarItemCategoryData> category{
            get { 
                if (_category == null){ 
                    _category = new Dictionary<int, MstAvatarItemCategoryData>();
                }
                return _category; 
            }
        }

        public static void DeSerializingCategoryJson(AppData in_json){
            if (in_json.ContainsKey("category_list")) {
                // The list is replaced only when the payload has category_list. Add throws on a
                // repeated category_id.
                category.Clear();
                foreach (KeyValuePair<object, object> data in in_json["category_list"]) {
                    MstAvatarItemCategoryData itemCategory = new MstAvatarItemCategoryData((AppData)data.Value);
                    _category.Add(itemCategory.category_id, itemCategory);
                }
            }
        }

        public static Dictionary<int, AvatarEditItemShopData> avaiable_item {
            get { 
                if (_avaiable_item == null){ 
                    _avaiable_item = new Dictionary<int, AvatarEditItemShopData>();
                }
                return _avaiable_item; 
            }
        }

        public static void DeSerializingAvaiableJson(AppData in_json){
            // The entries are rebuilt only when the key is present. A repeated item_id keeps the
            // first entry.
            if (in_json.ContainsKey("available_item")) {
                avaiable_item.Clear();
                AvatarEditItemShopData avatarEditItemData;
                foreach (KeyValuePair<object, object> data in in_json["available_item"]) {
                    avatarEditItemData = new AvatarEditItemShopData((AppData)data.Value);
                    if (avaiable_item.ContainsKey(avatarEditItemData.item_id) == false) {
                        avaiable_item.Add(avatarEditItemData.item_id, avatarEditItemData);
                    }
                }
            }
        }

        public static Dictionary<int, AvatarEditItemShopData> unavaiable_item {
            get { 
                if (_unavaiable_item == null){ 
                    _unavaiable_item = new Dictionary<int, AvatarEditItemShopData>();
                }
                return _unavaiable_item; 
            }
        }

        public static void DeSerializingUnavaiableJson(AppData in_json){
            // Same rebuild rule as the available list, read from the unavailable_item key.
            if (in_json.ContainsKey("unavailable_item")) {
                unavaiable_item.Clear();
                AvatarEditItemShopData avatarEditItemData;
                foreach (KeyValuePair<object, object> data in in_json["unavailable_item"]) {
                    avatarEditItemData = new AvatarEditItemShopData((AppData)data.Value);
                    if (unavaiable_item.ContainsKey(avatarEditItemData.item_id) == false) {
                        unavaiable_item.Add(avatarEditItemData.item_id, avatarEditItemData);
                    }
                }
            }
        }

        public static Dictionary<int, AvatarEditPartsItemData> parts_avaiable_item {
            get {
                if (_parts_avaiable_item == null){ 
                    _parts_avaiable_item = new Dictionary<int, AvatarEditPartsItemData>();
                }
                return _parts_avaiable_item; 
            }
        }

        public static void DeSerializingPartsAvaiableJson(AppData in_json){
            // Reads the same available_item key as the shop listing but builds parts entries into
            // their own dictionary.
            if (in_json.ContainsKey("available_item")) {
                parts_avaiable_item.Clear();
                AvatarEditPartsItemData avatarEditItemData;
                foreach (KeyValuePair<object, object> data in in_json["available_item"]) {
                    avatarEditItemData = new AvatarEditPartsItemData((AppData)data.Value);
                    if (parts_avaiable_item.ContainsKey(avatarEditItemData.item_id) == false) {
                        parts_avaiable_item.Add(avatarEditItemData.item_id, avatarEditItemData);
                    }
                }
            }
        }

        public static Dictionary<int, AvatarEditPartsItemData> parts_unavaiable_item {
            get {
                if (_parts_unavaiable_item == null){ 
                    _parts_unavaiable_item = new Dictionary<int, AvatarEditPartsItemData>();
                }
                return _parts_unavaiable_item; 
            }
        }

        public static void DeSerializingPartsUnavaiableJson(AppData in_json){
            // Reads the same unavailable_item key as the shop listing, building parts entries with
            // the first-wins rule.
            if (in_json.ContainsKey("unavailable_item")) {
                parts_unavaiable_item.Clear();
                AvatarEditPartsItemData avatarEditItemData;
                foreach (KeyValuePair<object, object> data in in_json["unavailable_item"]) {
                    avatarEditItemData = new AvatarEditPartsItemData((AppData)data.Value);
                    if (parts_unavaiable_item.ContainsKey(avatarEditItemData.item_id) == false) {
                        parts_unavaiable_item.Add(avatarEditItemData.item_id, avatarEditItemData);
                    }
                }
            }
        }
    }
    //----------------------------
    //  ユーザーデータ
    //----------------------------
    public static class user{
        private static Dictionary<string, UserAvatarItemData> _item = null;
        private static Dictionary<int, UserAvatarItemCountData> _count;
        private static Dictionary<int, UserAvatarData> _avatarInfo;
        
        public static void Release(){
            _item = null;
            _count = null;
            _avatarInfo = null;
        }
        
        /// <summary>
        /// Created on demand, so reads before DeSerializingItemJson see an empty dictionary rather
        /// than null.
        /// </summary>
        public static Dictionary<string, UserAvatarItemData> item{
            get { 
                if (_item == null){ 
                    _item = new Dictionary<string, UserAvatarItemData>();
                }
                return _item; 
            }
        }

        public static void DeSerializingItemJson(AppData in_json){
            // Each item gets sort_id = items so far + 100, so sort_ids run 100, 101, 102 in
            // payload order, and the closet displays items in that order. The keys are
            // user_avatar_item_id strings, and a repeated id throws on Add.
            item.Clear();
            foreach (AppData data in in_json) {
                UserAvatarItemData useritem_data = new UserAvatarItemData(data);
                useritem_data.sort_id = (item.Count + 100);
                item.Add(useritem_data.user_avatar_item_id.ToString(), useritem_data);
            }
        }

        public static Dictionary<int, UserAvatarItemCountData> count{ 
            get { 
                if (_count == null){ 
                    _count = new Dictionary<int, UserAvatarItemCountData>();
                }
                return _count; 
            }
        }

        public static void DeSerializingUserItemCountJson(AppData in_json){
            // Cleared before the refill, so the payload replaces every count.
            count.Clear();
            foreach (KeyValuePair<object, object> data in in_json) {
                // Each payload key is an item id and its value is the owned count. Entries are
                // keyed by the item_id that UserAvatarItemCountData produces from the key string.
                UserAvatarItemCountData itemCount = new UserAvatarItemCountData(data.Key.ToString(), (int)in_json[data.Key.ToString()]);
                count.Add(itemCount.item_id, itemCount);
            }
        }
        
        public static Dictionary<int, UserAvatarData> avatarInfo{
            get { 
                if (_avatarInfo == null){ 
                    _avatarInfo = new Dictionary<int, UserAvatarData>();
                }
                return _avatarInfo; 
            }
        }

        public static void DeSerializingAvatarJson(AppData in_json){
            avatarInfo.Clear();
            // Rebuilt and keyed by user_avatar_id; a repeated id throws on Add.
            _avatarInfo = new Dictionary<int, UserAvatarData>();
            foreach (KeyValuePair<object, object> data in in_json) {
                UserAvatarData userAvatarData = new UserAvatarData((AppData)data.Value);
                _avatarInfo.Add(userAvatarData.user_avatar_id, userAvatarData);
            }
        }
    }
}
//----------------------------
//  AvatarEdit商品リスト情報
//----------------------------
public class AvatarEditItemShopData : AvatarEditItemShopDataBase {
    /// <summary>
    /// Each field is cast straight from the payload, so a value of another type throws
    /// InvalidCastException.
    /// </summary>
    public AvatarEditItemShopData(AppData in_appData) {
        this.room_shop_item_id = (int)in_appData["avatar_shop_item_id"];
        this.item_id           = (int)in_appData["item_id"];
        
        this.consume_category_id = (int)in_appData["consume_category_id"];
        this.consume_item_id     = (int)in_appData["consume_item_id"];
        
        this.price      = (int)in_appData["price"];
        this.start_date = (DateTime)in_appData["start_date"];
        this.end_date   = (DateTime)in_appData["end_date"];
        // is_new is true only for the value 1.
        this.is_new     = ((int)in_appData["is_new"] == 1 ? true : false);
        
        this.sale_price          = (int)in_appData["sale_price"];
        this.sale_start          = (DateTime)in_appData["sale_start"];
        this.sale_end            = (DateTime)in_appData["sale_end"];
        this.purchase_cap_ids    = (string)in_appData["purchase_cap_ids"];
        
        // The name is copied from the master item data when that id exists; otherwise it keeps its
        // default.
        if (AvatarEditDataCache.mst.item.ContainsKey(item_id) == true) {
            this.name = AvatarEditDataCache.mst.item[item_id].name;
        }
        
        this.SetCapList(in_appData);
    }
    
    
    public int shop_id { get; protected set; }
    
    public int room_shop_item_id { get; protected set; }
}
