using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using Microsoft.AspNetCore.Builder;
using Xunit;

// The stand-in game server on a free loopback port, with every HTTP request of the game sent to it
// through the proxy setting, as runs do with http_proxy.
public sealed class ServerFixture : IDisposable
{
	readonly WebApplication app;
	public readonly string Url;

	public ServerFixture()
	{
		app = GameServer.Server.Start("http://127.0.0.1:0");
		Url = app.Urls.First();
		UseProxy(Url);
	}

	public static void UseProxy(string url)
	{
		HttpClient.DefaultProxy = new WebProxy(url);
	}

	// a test's own answer to one path, the stand-in's to the rest: a second server on a copy of the
	// stand-in's data, which the game's requests go to while in_run runs
	public void Answering(string path, string json, Action in_run)
	{
		string data = Path.Combine(AppContext.BaseDirectory, "data");
		string dir = Path.Combine(Path.GetTempPath(), "OtoMidiTests", Path.GetRandomFileName());
		foreach (string file in Directory.GetFiles(data, "*.json", SearchOption.AllDirectories))
		{
			string copy = Path.Combine(dir, Path.GetRelativePath(data, file));
			Directory.CreateDirectory(Path.GetDirectoryName(copy));
			File.Copy(file, copy);
		}
		File.WriteAllText(Path.Combine(dir, "1", path + ".json"), "{\"status\":0,\"data\":" + json + "}");
		WebApplication own = GameServer.Server.Start("http://127.0.0.1:0", dir);
		UseProxy(own.Urls.First());
		try { in_run(); }
		finally
		{
			UseProxy(Url);
			own.StopAsync().Wait();
		}
	}

	public void Dispose()
	{
		app.StopAsync().Wait();
	}
}

[CollectionDefinition("server")]
public class ServerCollection : ICollectionFixture<ServerFixture> { }
