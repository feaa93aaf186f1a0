using System;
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

	public void Dispose()
	{
		app.StopAsync().Wait();
	}
}

[CollectionDefinition("server")]
public class ServerCollection : ICollectionFixture<ServerFixture> { }
