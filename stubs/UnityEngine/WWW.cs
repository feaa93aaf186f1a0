// Stand-in for the Unity engine's WWW and WWWForm: real HTTP through HttpClient, run in the
// background; a coroutine that yields the WWW resumes when the answer (or the error) is in.
// HttpClient honours http_proxy, so runs point the game's hosts at the stand-in server. There is
// no TLS here: an https address is asked over plain http, as the stand-in server answers.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
	}

	public sealed class WWW : YieldInstruction
	{
		/// <summary>Seconds a request may take before it fails with a timeout error.</summary>
		public static TimeSpan Timeout = TimeSpan.FromSeconds(30);

		readonly Task task;
		byte[] body;
		string failure;

		public WWW(string url) : this(url, (WWWForm)null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			task = Task.Run(async () =>
			{
				try
				{
					using (var client = new HttpClient { Timeout = Timeout })
					{
						HttpResponseMessage res = form == null
							? await client.GetAsync(PlainHttp(url))
							: await client.PostAsync(PlainHttp(url), new FormUrlEncodedContent(form.fields));
						body = await res.Content.ReadAsByteArrayAsync();
						if (!res.IsSuccessStatusCode) failure = (int)res.StatusCode + " " + res.ReasonPhrase;
					}
				}
				catch (Exception e) { failure = e.GetBaseException().Message; }
			});
		}

		public string url { get; private set; }
		public bool isDone { get { return task.IsCompleted; } }
		public string error { get { return isDone ? failure : null; } }
		public byte[] bytes { get { return isDone ? body ?? new byte[0] : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture
		{
			get { var t = new Texture2D(2, 2); t.LoadImage(bytes); return t; }
		}
		internal override bool KeepWaiting { get { return !isDone; } }

		static string PlainHttp(string url)
		{
			return url.StartsWith("https://", StringComparison.OrdinalIgnoreCase) ? "http://" + url.Substring(8) : url;
		}
	}
}
