/*
 * Sends requests through a common_Controller subclass to the shared test server and checks where
 * each answer goes. Answers reach the overridden handler or a callback on the container, and error
 * results go to the miss handler. An unreachable server is retried before a message window is
 * loaded. Engine.Run waits in real time, since the answers come over the network.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

[Collection("server")]
public class ConnectTests
{
	readonly ServerFixture server;
	public ConnectTests(ServerFixture server) { this.server = server; }

	/// <summary>
	/// Keeps the last answer and the last miss, which the tests poll for.
	/// </summary>
	class Probe : common_Controller
	{
		public object got, missed;
		public override void setJsonData(object i_json) { got = i_json; }
		public override void missedGetJson(object i_json) { missed = i_json; }
	}

	static Probe NewProbe()
	{
		TestScene.Anchor();
		return new GameObject("probe").AddComponent<Probe>();
	}

	static ConnectContainer Request(string path)
	{
		// Every request carries user_id 1.
		var con = new ConnectContainer { url = serverConfig.home_dir + path };
		con.key_value.Add("user_id", 1);
		return con;
	}

	[Fact]
	public void AnswerReachesTheCallersHandlerOrItsCallback()
	{
		Probe probe = NewProbe();
		probe.getJson(Request("index/checkVersion"));
		Assert.True(Engine.Run(() => probe.got != null, 3000, realTime: true));
		// The version answer arrives as a list.
		Assert.IsType<List<object>>(probe.got);

		object viaCallback = null;
		ConnectContainer con = Request("index/checkVersion");
		// With a callback set, the answer goes to that callback.
		con.SuccessedCallBack = data => viaCallback = data;
		probe.getJson(con);
		Assert.True(Engine.Run(() => viaCallback != null, 3000, realTime: true));
	}

	[Fact]
	public void RequestReplacedWhileConnectingClosesItsConnectingWindow()
	{
		Probe probe = NewProbe();
		// no window left open by the requests of earlier scenes
		typeof(common_Controller).GetField("connectingCount", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
		probe.getJson(Request("index/checkVersion"));
		Assert.True(common_Controller.connectModal.activeSelf);
		ConnectContainer silent = Request("index/checkVersion");
		silent.disp_flg = false;
		// A silent request replaces the first while it is still connecting, and its answer must
		// still close the window the first one opened.
		probe.getJson(silent);
		Assert.True(Engine.Run(() => probe.got != null, 3000, realTime: true));
		Assert.False(common_Controller.connectModal.activeSelf);
	}

	[Fact]
	public void ErrorAnswerGoesToTheMissHandler()
	{
		Probe probe = NewProbe();
		probe.getJson(Request("no/suchPath"));
		Assert.True(Engine.Run(() => probe.missed != null, 3000, realTime: true));
		// The miss carries -404 as its result, and nothing reaches the answer handler.
		Assert.Equal(-404, Utility.changeIntItem((Dictionary<string, object>)probe.missed, "result"));
		Assert.Null(probe.got);
	}

	[Fact]
	public void DeadServerIsRetriedThenTheUserIsAsked()
	{
		Probe probe = NewProbe();
		// An unreachable proxy makes every try fail; finally restores the server URL.
		ServerFixture.UseProxy("http://127.0.0.1:9");
		try
		{
			probe.getJson(Request("index/checkVersion"));
			Assert.True(Engine.Run(() => Resources.Requested.Contains(common_Controller.PATH_COMMON_ITEMS + common_Controller.PX_MESSAGE_MODAL), 3000, realTime: true));
			// The log line names the retry count and the URL.
			Assert.Contains("retry " + common_Controller.RETRY_MAX + " " + serverConfig.home_dir + "index/checkVersion", Debug.Lines);
			Assert.Null(probe.got);
		}
		finally { ServerFixture.UseProxy(server.Url); }
	}
}
