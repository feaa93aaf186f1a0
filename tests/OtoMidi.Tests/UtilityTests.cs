/*
 * Xunit tests pin down shared helpers: server addresses built from the current server entry,
 * worker jobs whose callbacks come back to the test thread, JSON value readers with fallback
 * defaults, time and date text, and index and random-number helpers.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using Xunit;

public class UtilityTests
{
	[Fact]
	public void ServerAddressesFollowTheCurrentServer()
	{
		// The saved server is put back in the finally block, so a failed assertion cannot leave
		// the test server in place for later tests.
		var saved = serverConfig._currentServer;
		try
		{
			Assert.Equal(serverConfig.home + serverConfig.dir, serverConfig.home_dir);
			Assert.StartsWith(serverConfig.home_dir, serverConfig.ignoreToken[0]);

			serverConfig._currentServer = new serverConfig.ServerInfo(new Dictionary<string, object>
			{
				{ "api_url_base", "http://local.test/" }, { "api_url_dir", "2/" }, { "cdn_url", "http://cdn.test/" }, { "server_tag", "DEV" },
			});
			Assert.Equal("http://local.test/2/", serverConfig.home_dir);
			Assert.Equal("http://cdn.test/", serverConfig.Data_Path);
			Assert.Equal("DEV", serverConfig.server_md);
			// The test entry has no SSL key, and the property then yields an empty string.
			Assert.Equal("", serverConfig.home_dir_ssl);
			Assert.Equal("img/u5_5/a.png", serverConfig.CheckVerUpStructureDir("img/u5_3/a.png"));
		}
		finally { serverConfig._currentServer = saved; }
	}

	[Fact]
	public void WorkerJobsCallBackOnTheMainLoop()
	{
		TestScene.New();
		int mainThread = Thread.CurrentThread.ManagedThreadId;
		int workThread = 0, callbackThread = 0;
		bool errorSeen = false;
		ThreadMonoManager.instance.RequestWork(() => workThread = Thread.CurrentThread.ManagedThreadId, job => callbackThread = Thread.CurrentThread.ManagedThreadId);
		ThreadMonoManager.instance.RequestWork(() => throw new InvalidOperationException("bad"), job => errorSeen = job.isError);

		// Runs the loop until the throwing job's callback sees isError or 2000 passes; the
		// exception reaches the callback as a flag rather than escaping.
		Assert.True(Engine.Run(() => errorSeen, 2000, realTime: true));
		Assert.NotEqual(mainThread, workThread);
		Assert.Equal(mainThread, callbackThread);

		// without the thread, the job and its callback run at once
		bool ran = false;
		// With false as the last argument no job object is returned.
		Assert.Null(ThreadMonoManager.instance.RequestWork(() => { }, job => ran = true, false));
		Assert.True(ran);
		Engine.Reset();
	}

	[Fact]
	public void ValueHelpersReadJsonValuesWithDefaults()
	{
		// The values are a long and strings, so the readers must convert from the raw JSON types;
		// "bad" is not numeric and falls back to 0.
		var json = new Dictionary<string, object> { { "n", 12L }, { "f", "1.5" }, { "b", "True" }, { "s", "x" }, { "bad", "x" } };
		Assert.Equal(12, Utility.changeIntItem(json, "n"));
		Assert.Equal(0, Utility.changeIntItem(json, "bad"));
		Assert.Equal(7, Utility.changeIntItem(json, "missing", 7));
		Assert.Equal(1.5f, Utility.changeFloatItem(json, "f"));
		Assert.True(Utility.changeBoolItem(json, "b"));
		Assert.Equal("x", Utility.changeStringItem(json, "s"));
		Assert.Equal("d", Utility.changeStringItem(null, "s", "d"));
		Assert.Equal(string.Empty, Utility.changeStringItem((object)null));
	}

	[Fact]
	public void TimeLeftAndDateTexts()
	{
		UserData.server_date_diff = TimeSpan.Zero;
		Assert.Equal("0", Utility.GetLimitTimeString(DateTime.Now.AddMinutes(-1)));
		// The extra 30 seconds keeps the text at 2:30 if a moment passes before the clock is read.
		Assert.Equal("2:30", Utility.GetLimitTimeString(DateTime.Now.AddHours(2).AddMinutes(30).AddSeconds(30)));
		Assert.Equal("01:02:03", Utility.formatTimeString(new TimeSpan(1, 2, 3), "{0}:{1}:{2}", Utility.FormatDateReplaceOption.hms00));
		var date = new DateTime(2015, 4, 1, 9, 5, 0);
		Assert.Equal("2015年4月1日 09:05", Utility.formatDateString(date));
		Assert.Equal(date, Utility.GetSDtimeRepFormatYMDhms("2015-04-01 09:05:00"));
		Assert.Equal(new DateTime(2014, 12, 31), Utility.changeDateTime("2014/12/31"));
	}

	[Fact]
	public void LastIndexAndRandomNumbersWithoutRepeats()
	{
		Assert.Equal(5, Utility.getLastIndexOf("a/b/c/d", "/"));
		Assert.Equal(-1, Utility.getLastIndexOf("abc", "/"));

		// Ten are asked for, but 3 to 7 holds only five values, so each comes back once; order is
		// not fixed, hence the sort.
		List<int> numbers = Utility.GetRandomNumbers(10, 3, 7);
		Assert.Equal(new[] { 3, 4, 5, 6, 7 }, System.Linq.Enumerable.OrderBy(numbers, n => n));
		Assert.Equal(3, Utility.GetRandomNumbers(3, 1, 100).Count);
	}
}
