/*
 * Runs queued actions one at a time on one background thread and delivers their callbacks on the
 * Unity main thread. RequestWork appends a Job to waitJobList under myLock; ThreadWork polls every
 * millisecond, runs the head job and moves it to endJobList; Update then calls End on each
 * finished job, which fires its callback. With APP_CONFIG.IS_USE_THREAD off or isUseThread false,
 * the action and callback run at once on the caller's thread.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Threading;

public class ThreadMonoManager : MonoBehaviour 
{
	public int jobCount;

	private List<Job> waitJobList = new List<Job>();
	private List<Job> endJobList = new List<Job>();

	private static ThreadMonoManager _instance;
	public static ThreadMonoManager instance{
		get{
			if( _instance == null ){
				_instance = new GameObject( "ThreadMonoManager" ).AddComponent<ThreadMonoManager>();
			}
			return _instance;
		}
	}
	
	object myLock = new object();
	
	Thread thread;

	private int no;
	
	private bool isDoing = true;
	
	#region Unity
	
	void Awake(){
		_instance = this;
		DontDestroyOnLoad( this );

		if(!APP_CONFIG.IS_USE_THREAD){ return; }

		thread = new Thread(ThreadWork);
		thread.Start();

		count++;
		this.no = count;

		this.isDoing = true;
	}
	
	void Update()
	{

		if(!APP_CONFIG.IS_USE_THREAD){
			return;
		}

		jobCount = waitJobList.Count;
		// 仕事が終わっているか チェック
		lock(myLock)
		{
			if (endJobList.Count > 0)
			{
				for (int i = 0; i < endJobList.Count; i++)
				{
					//レジストしたメソッドのジョブが完了したことをレジストしたメソッドに通達する
					try
					{
						// Callback exceptions are logged and swallowed so the remaining finished jobs still
						// get their callbacks.
						endJobList[i].End(null);
					}
					catch( Exception e ){
						Debug.LogException(e);
					}
				}
				endJobList.Clear();
			}
		}
	}
	
	void OnApplicationQuit()
	{
		this.isDoing = false;

		if(!APP_CONFIG.IS_USE_THREAD){
			return;
		}
	}
	
	void OnDestroy()
	{
		this.isDoing = false;

		if(!APP_CONFIG.IS_USE_THREAD){
			return;
		}
	}
	
	#endregion
	
	void ThreadWork()
	{
		// OnApplicationQuit and OnDestroy clear isDoing to end this loop; a job already running
		// finishes first.
		while (this.isDoing)
		{
			
			Thread.Sleep(1);
			
			
			if (waitJobList.Count > 0)
			{
				
				Job job;
				lock (myLock)
				{
					job = waitJobList[0];
				}

				if(job.isDoing){

					// A throwing action is logged and recorded, and the job still moves to
					// endJobList, so its callback runs and can check isError.
					try{
						job.Start();
					}catch( Exception e ){
						Debug.LogError(e.Message);
						job.SetException(e);
					}

					lock(myLock){
						//終わったジョブをリストから外し 終わったジョブのリストに加える
						waitJobList.Remove(job);
						endJobList.Add(job);
						job = null;
					}
				}
			}
		}
	}
	
	public Job RequestWork( Action action, Action<Job> callback = null, bool isUseThread = true )
	{
		if(!APP_CONFIG.IS_USE_THREAD || !isUseThread){
			Job job = new Job(action, callback);
			job.Start();
			job.End();
			// Returns null on this path, so callers cannot rely on getting a Job back.
			return null;
		}else{
			Job job;
			lock( myLock){
				job = new Job( action, callback );
				waitJobList.Add( job );
				return job;
			}
		}
	}
	static int count = 0;
	public class Job{
		private Action<Job> callback;
		private Action action;
		private Exception e;
		
		public Job( Action action, Action<Job> callback = null )
		{
			this.e = null;
			this.isDoing = true;
			this.action = action;
			this.callback = callback;
		}
		
		public bool isDoing{ get; private set; }
		public bool isError{ get{ return this.e != null; } }

		public void Start()
		{
			this.isDoing = true;
			action();
		}

		public void SetException(Exception e){
			this.e = e;
		}

		public void End( Exception e = null)
		{
			this.isDoing = false;
			if(callback != null){
				callback( this);
			}
		}
	}
}
