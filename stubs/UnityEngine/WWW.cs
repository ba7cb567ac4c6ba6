// Stand-in for the engine (Unity): WWW, a real HTTP request run in the background. The frames here run faster than
// the clock, so the first frame that asks whether it is done waits for the reply (as a device's frames would).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient sClient = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task mTask;
		public string url { get; private set; }
		public byte[] bytes { get; private set; }
		public string error { get; private set; }
		public bool isDone { get { mTask.Wait(); return true; } }
		public string text { get { return bytes == null ? "" : System.Text.Encoding.UTF8.GetString(bytes); } }

		public WWW(string url) : this(url, null) { }
		public WWW(string url, byte[] postData) : this(url, postData, null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			mTask = Task.Run(async () =>
			{
				try
				{
					ByteArrayContent content = postData == null ? null : new ByteArrayContent(postData);
					if (headers != null) foreach (var h in headers) content.Headers.Add(h.Key, h.Value);
					HttpResponseMessage r = content == null ? await sClient.GetAsync(url) : await sClient.PostAsync(url, content);
					bytes = await r.Content.ReadAsByteArrayAsync();
					if (!r.IsSuccessStatusCode) error = ((int)r.StatusCode) + " " + r.ReasonPhrase;
				}
				catch (Exception e) { error = e.Message; }
			});
		}
		public void Dispose() { }
	}
}
