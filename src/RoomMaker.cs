/*
 * Loads a prebuilt atlas texture and its JSON layout from an asset bundle, then turns the layout
 * into PackerInfo entries that all share that texture, ready for the inherited PackImage overload
 * that only cuts sprites. A missing JSON asset gives an empty string, which LoadInfo turns into an
 * empty list.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;

// アトラス生成
public class RoomMaker : ImagePack.ImagePacker
{
	public static string SPRITE_ATLAS_NAME = "SpriteAtlas";
	public RoomMaker()
	{

	}

	public static List<ImagePack.PackerInfo> LoadInfo(Texture2D texture,string json)
	{
		List<ImagePack.PackerInfo> outputlist = new List<ImagePack.PackerInfo> ();

		if(json == string.Empty)
		{
			return outputlist;
		}

		object jsonobj = Json.Deserialize(json);
		Dictionary<string, object> dics	= jsonobj as Dictionary<string, object>;

		foreach (KeyValuePair<string, object> kvp in dics) {
			var valuePair = (List<object>)kvp.Value;

			if (valuePair != null) {
				var list = valuePair; // 改めて型指定

				// Each value is read as x, y, width, height; MiniJSON yields integers as long, so
				// each is unboxed to long before narrowing to int.
				ImagePack.PackerInfo info = new ImagePack.PackerInfo (texture,kvp.Key,(int)(long)list [0],(int)(long)list [1],(int)(long)list [2],(int)(long)list [3]);
				outputlist.Add (info);
			}
		}
		
		return outputlist;
	}

	// バンドルパスからアセットを取得する
	private static bool GetAssetBundleData(out UnityEngine.Object obj, AssetBundle in_assetBundle, string in_path)
	{
		// アセットの取得
		obj	= in_assetBundle.LoadAsset(in_path);
		if(obj == null)
		{
			return false;
		}
		return true;
	}

	// アトラスデータの取得
	public static string GetAtlasJson(AssetBundle in_assetBundle, string in_path)
	{
		UnityEngine.Object obj;
		// The asset name is the path, an underscore, the atlas name and "Json"; GetAtlasTexture
		// uses the same name without the suffix.
		if( GetAssetBundleData(out obj, in_assetBundle, in_path + "_" + AvatarMaker.SPRITE_ATLAS_NAME + "Json"))
		{
			TextAsset txt	= (TextAsset)obj;
			return txt.ToString();
		}

		return string.Empty;
	}

	public static Texture2D GetAtlasTexture(AssetBundle in_assetBundle, string in_path)
	{
		UnityEngine.Object obj;
		if( GetAssetBundleData(out obj, in_assetBundle, in_path + "_" + AvatarMaker.SPRITE_ATLAS_NAME))
		{
			return (Texture2D)obj;
		}

		return null;
	}
}
