/*
 * Fetches the banner list, keeps only banners whose date window contains the server-adjusted
 * current time, and returns them as a TitleBannerInfo array to the requesting object through the
 * getBannerInfo message. Success, a parse failure, a missed reply and recvNG_Message each send
 * that message and then destroy this object, so the caller gets an array, possibly empty, and each
 * controller serves a single request. After reporting, the kept banners' file names are passed to
 * cleanup grouped by directory.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.Serialization;
using System.IO;

public class scene_Controller_getBanner : common_Controller
{
	GameObject call_obj;

	public void getBannerData(GameObject i_obj)
	{
		call_obj = i_obj;
        ConnectContainer g_cont = new ConnectContainer();
		g_cont.url = serverConfig.home_dir + "index/getBanner";
		g_cont.disp_flg = false;
		g_cont.isIgnoreRegetMaster = true;
		getJson (g_cont);
	}
	public override void setJsonData(object i_json){
		List<TitleBannerInfo> ret_data = new List<TitleBannerInfo>();
		try{
			// A reply that is not a list, or an entry missing one of the expected keys, throws
			// into the outer catch, which reports an empty array instead of partial results.
			foreach(var i_banner in i_json as List<object>){
				TitleBannerInfo set_banner = setBannerOne(i_banner as Dictionary<string,object>);
				if(checkBannerDate(set_banner)){
					ret_data.Add(set_banner);
				}
			}
			//引数設定
			call_obj.SendMessage("getBannerInfo",ret_data.ToArray(),SendMessageOptions.DontRequireReceiver);
			// Cleanup has its own catch so that a failure there does not reach the outer catch and
			// send a second, empty reply.
			try{
				DeleteOldBannerImage(ret_data);
			}catch(System.Exception ex){
				Messages.DebugLogError(ex.Message);
			}
			Destroy(this.gameObject);
		}catch(System.Exception e){
			Messages.DebugLogError(e.Message);
			TitleBannerInfo[] banner_data = new TitleBannerInfo[]{};
			call_obj.SendMessage("getBannerInfo",banner_data,SendMessageOptions.DontRequireReceiver);
			Destroy(this.gameObject);
		}
	}
	private void DeleteOldBannerImage(List<TitleBannerInfo> banners)
	{
		Messages.DebugLog("====================DeleteOldEpisodeFile======================");
		Dictionary<string,List<string>> di_banners = new Dictionary<string,List<string>>();
		
		foreach(TitleBannerInfo i_banner in banners){
			string file_name = System.IO.Path.GetFileName(i_banner.banner_img_name);
			string dir_name = System.IO.Path.GetDirectoryName(i_banner.banner_img_name);
			Messages.DebugLog("Add:" + dir_name + "::" + file_name);

			// Groups file names by directory. For example, img/a.png and img/b.png become one
			// entry img holding a.png and b.png, so DeleteFiles runs once per directory.
			if(di_banners.ContainsKey(dir_name)){
				//ディレクトリが登録されている
				di_banners[dir_name].Add(file_name);	
			}else{
				//ディレクトリが無い
				List<string> li_banner = new List<string>();
				li_banner.Add(file_name);
				di_banners.Add(dir_name,li_banner);
			}
		}		
		foreach(var i_banner in di_banners){
			ObjectManager.Instance.deleteDupFile.DeleteFiles(i_banner.Key ,i_banner.Value);
		}
		
	}

	TitleBannerInfo setBannerOne(Dictionary<string,object> i_banner){
		TitleBannerInfo banner = new TitleBannerInfo();
		banner.id = Utility.changeIntItem(i_banner["banner_id"]);
		banner.banner_url = Utility.changeStringItem(i_banner["banner_url"]);
		banner.banner_img_name = Utility.changeStringItem(i_banner["banner_img"]);
		banner.banner_start_date = Utility.changeStringItem(i_banner["start_date"]);
		banner.banner_end_date = Utility.changeStringItem(i_banner["end_date"]);
		return banner;
	}
	bool checkBannerDate(TitleBannerInfo i_banner){
		try{
			System.DateTime start = Utility.changeDateTime(i_banner.banner_start_date);
			System.DateTime end = Utility.changeDateTime(i_banner.banner_end_date);
            // Local time is shifted by the stored server offset, so the window is judged on server
            // time.
            System.DateTime now = System.DateTime.Now.Add(UserData.server_date_diff);

			Messages.DebugLog("start:" + start);
			Messages.DebugLog("end  :" + end);
			Messages.DebugLog("now  :" + now);
			
			// Both bounds are exclusive: with start 10:00 and end 12:00, a now of exactly 12:00
			// gives false. A date that fails to convert drops only this banner, through the catch
			// below.
			if(end > now && now > start){
				return true;
			}else{
				return false;
			}
		}catch{
			Messages.DebugLogError("ERROR_DATE_CHANGE");
			return false;
		}
	}

	#region 共通親画面処理

	/// <summary>
	/// Sends the same empty array as the failure paths so that the caller is not left waiting.
	/// </summary>
	public override void missedGetJson(object i_json){
		TitleBannerInfo[] banner_data = new TitleBannerInfo[]{};
		call_obj.SendMessage("getBannerInfo",banner_data,SendMessageOptions.DontRequireReceiver);
		Destroy(this.gameObject);
	}

	public override void recvNG_Message()
	{
		resetRetryInfo();
		TitleBannerInfo[] banner_data = new TitleBannerInfo[]{};
		call_obj.SendMessage("getBannerInfo",banner_data,SendMessageOptions.DontRequireReceiver);
		Destroy(this.gameObject);
	}

	#endregion
}
