/*
 * Stand-in for the game server. Answers every host (runs send through http_proxy, so requests come
 * in absolute form) and every method: the request path /1/index/checkVersion is answered with the
 * file data/1/index/checkVersion.json, which holds the whole envelope {"status":0,"data":...}.
 * An unknown path gets HTTP 200 with the error envelope, status 404.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace GameServer
{
	public static class Server
	{
		public const string DEFAULT_URL = "http://127.0.0.1:5080";
		const string JSON_TYPE = "application/json; charset=utf-8";

		/// <summary>
		/// Arguments: --urls URL (default http://127.0.0.1:5080), --data DIR (default data/ beside the assembly).
		/// </summary>
		public static void Main(string[] args)
		{
			string url = ArgValue(args, "--urls") ?? DEFAULT_URL;
			string dataDir = ArgValue(args, "--data");
			WebApplication app = Start(url, dataDir);
			app.WaitForShutdownAsync().GetAwaiter().GetResult();
		}

		/// <summary>
		/// Builds and starts the server on url (port 0 picks a free port; app.Urls then holds the
		/// bound address) and returns at once. The caller stops it with StopAsync / DisposeAsync.
		/// </summary>
		public static WebApplication Start(string url, string dataDir = null)
		{
			string dir = Path.GetFullPath(dataDir ?? Path.Combine(AppContext.BaseDirectory, "data"));
			WebApplicationBuilder builder = WebApplication.CreateSlimBuilder(new WebApplicationOptions
			{
				ContentRootPath = AppContext.BaseDirectory,
				ApplicationName = typeof(Server).Assembly.GetName().Name,
				// no file watchers on the content root
				Args = new[] { "--hostBuilder:reloadConfigOnChange=false" },
			});
			builder.WebHost.UseUrls(url);
			builder.Logging.ClearProviders();

			WebApplication app = builder.Build();
			app.Run(context => Answer(context, dir));
			app.StartAsync().GetAwaiter().GetResult();
			Console.WriteLine("[GameServer] listening on " + string.Join(", ", app.Urls) + ", data " + dir);
			return app;
		}

		static async Task Answer(HttpContext context, string dataDir)
		{
			HttpRequest request = context.Request;
			string path = request.Path.Value ?? "/";
			IEnumerable<string> keys = request.HasFormContentType ? (await request.ReadFormAsync()).Keys : Enumerable.Empty<string>();

			string file = AnswerFile(dataDir, path);
			bool found = file != null && File.Exists(file);
			Console.WriteLine("[GameServer] " + request.Method + " " + path + " form [" + string.Join(",", keys) + "]" + (found ? "" : " -> unknown path"));

			context.Response.StatusCode = StatusCodes.Status200OK;
			context.Response.ContentType = JSON_TYPE;
			if (found)
			{
				await context.Response.Body.WriteAsync(await File.ReadAllBytesAsync(file));
			}
			else
			{
				await context.Response.WriteAsync(ErrorEnvelope(404, -404, "unknown path " + path));
			}
		}

		/// <summary>
		/// data/&lt;path&gt;.json, or null for a path that is empty or leaves the data folder.
		/// </summary>
		static string AnswerFile(string dataDir, string path)
		{
			string[] parts = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0 || parts.Any(p => p == ".." || p == "." || p.Contains('\\'))) return null;
			return Path.Combine(dataDir, Path.Combine(parts) + ".json");
		}

		static string ErrorEnvelope(int status, int result, string message)
		{
			string text = JsonSerializer.Serialize(message, new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
			return "{\"status\":" + status + ",\"data\":{\"result\":" + result + ",\"message\":" + text + "}}";
		}

		static string ArgValue(string[] args, string name)
		{
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == name && i + 1 < args.Length) return args[i + 1];
				if (args[i].StartsWith(name + "=")) return args[i].Substring(name.Length + 1);
			}
			return null;
		}
	}
}
