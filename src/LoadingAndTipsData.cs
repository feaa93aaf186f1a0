/*
 * Keeps a process-wide static list of loading tips that callers fill one entry at a time, reset,
 * and draw a random entry from.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadingAndTipsData
{
	private static List<LoadingAndTipsInfo> _loadingAndTipsList;
	public static List<LoadingAndTipsInfo> getList{
		get{
			// Recreates the list after ResetList, so getList never returns null.
			if (_loadingAndTipsList == null) {
				_loadingAndTipsList = new List<LoadingAndTipsInfo>();
			}
			return _loadingAndTipsList;
		}
	}
	
	/// <summary>
	/// ローディングTIPS情報リストセット
	/// </summary>
	public static void SetList(LoadingAndTipsInfo in_loadingAndTipsInfo){
		if (in_loadingAndTipsInfo != null) {
			getList.Add (in_loadingAndTipsInfo);
		}
	}	

	/// <summary>
	/// ローディングTIPS情報リストリセット
	/// </summary>
	public static void ResetList(){
		_loadingAndTipsList = null;
	}	
	public static LoadingAndTipsInfo GetDataRandomOne(){
		if (getList != null && getList.Count>0) {
			System.Random rnd =  new System.Random();
			// Next(Count) yields 0 to Count-1, so with 4 tips any index from 0 to 3 may be picked.
			// An empty list returns null.
			int ran = rnd.Next(getList.Count);
			return getList[ran];
		}else{
			return null;
		}
	}	
}
