// Stand-in for the engine (Unity): WWW, a real HTTP request run in the background.
using System;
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
		public bool isDone { get { return mTask.IsCompleted; } }
		public string text { get { return bytes == null ? "" : System.Text.Encoding.UTF8.GetString(bytes); } }

		public WWW(string url) : this(url, null) { }
		public WWW(string url, byte[] postData)
		{
			this.url = url;
			mTask = Task.Run(async () =>
			{
				try
				{
					HttpResponseMessage r = postData == null ? await sClient.GetAsync(url)
						: await sClient.PostAsync(url, new ByteArrayContent(postData));
					bytes = await r.Content.ReadAsByteArrayAsync();
					if (!r.IsSuccessStatusCode) error = ((int)r.StatusCode) + " " + r.ReasonPhrase;
				}
				catch (Exception e) { error = e.Message; }
			});
		}
		public void Dispose() { }
	}
}
