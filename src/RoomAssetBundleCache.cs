/*
 * Caches assets from asset bundles under keys formed from a bundle or item name, an underscore and
 * the asset's file name without extension, and builds sprites from cached textures on request. One
 * instance is created lazily on its own GameObject. LoadAssetBundle queues bundle entries and asks
 * the base class to fetch each one. Each setAssetsData call takes the next queued entry's file
 * name, stores that bundle's assets, and runs the callback once every queued entry has been
 * handled. AddAsset stores a bundle already in hand, and UnLoad clears the caches and destroys the
 * host object.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
public class AssetBundleData{
	public string file_path;
	public string file_name;
	public bool enable;
	public AssetBundleData(string in_file_path, string in_file_name){
		file_path = in_file_path;
		file_name = in_file_name;
	}
}
public class RoomAssetBundleCache: common_Controller{

	/// <summary>
	/// The first asset stored for a key is kept; later assets with the same key are ignored.
	/// </summary>
	private Dictionary<string,object> resources = new Dictionary<string,object>() ;
	/// <summary>
	/// Sprites built from textures in resources, so each texture is turned into a sprite only once.
	/// </summary>
	private Dictionary<string,Sprite> sprites = new Dictionary<string,Sprite>() ;
	private List<AssetBundleData> bundleList = new List<AssetBundleData>();
	private static RoomAssetBundleCache _instance = null;
	private static GameObject roomAssetBundleCache; 
	public static RoomAssetBundleCache instance
	{
		get 
		{
			// インスタンスがなければ生成する
			if( _instance == null )
			{
				roomAssetBundleCache = new GameObject("RoomAssetBundleCache");
				_instance = roomAssetBundleCache.AddComponent<RoomAssetBundleCache>();
			}
			return _instance; 
		}
		private set { _instance = value; }
	}
	
	private Action callBack;
	/// <summary>
	/// Index into bundleList of the entry the next setAssetsData call fills; it only grows.
	/// </summary>
	private int couint = 0;
	public RoomAssetBundleCache(){}

	public Sprite LoadSprite(string in_partID, string in_name){
		// キャッシュに存在チェック
		string key = in_partID + "_" + in_name;
		// Part "p1" and name "chair" give key "p1_chair"; a cached sprite is returned before
		// rebuilding, and a miss in both caches returns null.
		if(sprites.ContainsKey(key)) return sprites[key];
		if (resources.ContainsKey(key)) {
			AppDebug.Log("※※Room※※読み込み済みキャッシュ※※※"+key, "Develop");
			Texture2D tex = (Texture2D)resources[key];
			// The sprite covers the whole texture, pivots at its centre and uses 1 pixel per unit.
			Sprite sprite = Sprite.Create(tex, new Rect(0,0,tex.width,tex.height), new Vector2(0.5f, 0.5f), 1f);
			sprite.name = in_name;
			//キャッシュしておく
			sprites.Add(key, sprite);
			return sprite;		
		}
		AppDebug.Log("※※Room※※まだ読み込みできていない。※※※"+key, "Develop");
		return null;
	}
	
	public T Load<T>(string in_partID, string in_name) 
	                        where T : UnityEngine.Object{
		// キャッシュに存在チェック
		string key = in_partID + "_" + in_name;
		if (resources.ContainsKey(key)) {
			AppDebug.Log("※※Room※※読み込み済みキャッシュ※※※"+key, "Develop");
			return (T)resources[key];
		}
		AppDebug.Log("※※Room※※まだ読み込みできていない。※※※"+key, "Develop");
		return null;
	}
	
	public void LoadAssetBundle(List<AssetBundleData> in_data, Action in_callBack){
		// Each call replaces the stored callback; an empty list queues nothing, so no
		// setAssetsData call follows from here and the callback does not run.
		callBack = in_callBack;
		for(int i = 0; i < in_data.Count; ++i){
			in_data[i].enable = true;
			bundleList.Add(in_data[i]);
			AppDebug.Log("※※Room※※getAssetsData※※※"+in_data[i].file_name, "Develop");
			getAssetsData(in_data[i].file_path, in_data[i].file_name+".unity3d", 1f);
		}
	}
	
	public override void setAssetsData(AssetBundle i_asset) {
		AppDebug.Log("※※Room※※setAssetsData※※※", "Develop");
		// AssetBundleからデータ取得
		string[] assets_all_name = i_asset.GetAllAssetNames();
		string key;
		// The counter, not the bundle itself, picks the file name, so bundles must arrive in the
		// order they were queued.
		string bundleFileName = bundleList[couint].file_name;
		
		foreach (string key0 in assets_all_name){
			// 1つずつ取得する
			object texture_obj = i_asset.LoadAsset(key0);
			// An asset "assets/room/chair.png" in bundle file "sofa" is stored as "sofa_chair".
			key = bundleFileName + "_" + System.IO.Path.GetFileNameWithoutExtension(key0);
			AppDebug.Log("※※Room※※読み込み完了。※※※"+key, "Develop");
			if (!resources.ContainsKey(key)){
				resources.Add(key, texture_obj);
			}
		}
		couint ++;
		if(bundleList.Count <= couint && callBack != null) callBack();
		
	}

	public void AddAsset(AssetBundle in_assetBundle, string in_itemName){
		// The whole item is skipped when any key already starts with its name and an underscore.
		if(in_assetBundle != null && !IsCachedAsset(in_itemName)){
			// AssetBundleからデータ取得
			string[] assets_all_name = in_assetBundle.GetAllAssetNames();
			string key;
			foreach (string key0 in assets_all_name){
				// 1つずつ取得する
				object texture_obj = in_assetBundle.LoadAsset(key0);
				key = in_itemName + "_" + System.IO.Path.GetFileNameWithoutExtension(key0);
				AppDebug.Log("※※Room※※読み込み完了。AddAsset※※※"+key, "Develop");
				if (!resources.ContainsKey(key)){
					resources.Add(key, texture_obj);
				}
			}
		}
	}

	public bool IsCachedAsset(string in_itemName){
		bool isCached = false;
		foreach (KeyValuePair<string, object> pair in resources) {
			// Linear scan over all keys; "sofa" matches "sofa_red" but not "sofa2_red".
			if(pair.Key.StartsWith(in_itemName + "_", StringComparison.Ordinal)){
				isCached = true;
				break;
			}
		}
		return isCached;
	}
	
	public void UnLoad(){
		if(resources != null){
			resources.Clear();
			resources = null;
		}
		
		if(sprites != null){
			sprites.Clear();
			sprites = null;
		}
		if(roomAssetBundleCache != null) Destroy(roomAssetBundleCache);
		// Clearing the static field makes the next instance access create a fresh host object with
		// empty caches.
		_instance = null;
	}
}
