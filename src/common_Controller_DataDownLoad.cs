/*
 * The resource downloader ("00_DownLoader"): fetches queued resource files one at a time from the
 * CDN into the cache, each checked against its MD5 in sys_resource. startNextCoroutine goes on
 * with the next file; isRuntime is true while a download runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class common_Controller_DataDownLoad : common_Controller
{
	readonly Queue<string> files = new Queue<string>();
	public bool isRuntime { get; private set; }

	/// <summary>
	/// Queues a resource (a path relative to the CDN and the cache) that the cache lacks or holds broken.
	/// </summary>
	public void AddFile(string in_file)
	{
		if (!UtilityIO.CheckItemSaved(in_file) && !files.Contains(in_file)) files.Enqueue(in_file);
	}

	public void startNextCoroutine()
	{
		if (isRuntime || files.Count == 0) return;
		StartCoroutine(DownloadNext(files.Dequeue()));
	}

	IEnumerator DownloadNext(string in_file)
	{
		isRuntime = true;
		WWW www = new WWW(serverConfig.Data_Path + in_file);
		yield return www;
		isRuntime = false;
		if (!string.IsNullOrEmpty(www.error))
		{
			Messages.DebugLog("download error " + in_file + " " + www.error);
			files.Enqueue(in_file);
			yield break;
		}
		UtilityIO.SaveGetObject(in_file, www.bytes);
		startNextCoroutine();
	}
}
