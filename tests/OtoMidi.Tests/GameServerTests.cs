using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;

public class GameServerTests
{
	/// <summary>
	/// Posts through the stand-in as a proxy, as runs do with http_proxy: the request is absolute-form
	/// with the game's example host, and only its path picks the answer file.
	/// </summary>
	[Fact]
	public async Task AnswersKnownAndUnknownPathsThroughTheProxy()
	{
		var app = GameServer.Server.Start("http://127.0.0.1:0");
		try
		{
			var proxy = new WebProxy(app.Urls.First()) { BypassProxyOnLocal = false };
			using var client = new HttpClient(new HttpClientHandler { Proxy = proxy, UseProxy = true });
			var form = new FormUrlEncodedContent(new Dictionary<string, string> { { "user_id", "1" }, { "stage_id", "1" } });

			var answer = await client.PostAsync("http://api.app.example/1/challenge/getChallengeByStageId", form);
			Assert.Equal(HttpStatusCode.OK, answer.StatusCode);
			Assert.Equal("application/json", answer.Content.Headers.ContentType.MediaType);
			using (var json = JsonDocument.Parse(await answer.Content.ReadAsStringAsync()))
			{
				Assert.Equal(0, json.RootElement.GetProperty("status").GetInt32());
				var first = json.RootElement.GetProperty("data")[0];
				Assert.True(first.TryGetProperty("received", out _));
				Assert.Equal(1, first.GetProperty("master").GetProperty("stage_id").GetInt32());
			}

			var missing = await client.PostAsync("http://api.game.example/1/nothing/here", new FormUrlEncodedContent(new Dictionary<string, string>()));
			Assert.Equal(HttpStatusCode.OK, missing.StatusCode);
			using (var json = JsonDocument.Parse(await missing.Content.ReadAsStringAsync()))
			{
				Assert.Equal(404, json.RootElement.GetProperty("status").GetInt32());
				Assert.Equal(-404, json.RootElement.GetProperty("data").GetProperty("result").GetInt32());
				Assert.Equal("unknown path /1/nothing/here", json.RootElement.GetProperty("data").GetProperty("message").GetString());
			}
		}
		finally
		{
			await app.DisposeAsync();
		}
	}
}
