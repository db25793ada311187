// Stand-in for the Unity engine API (UnityEngine): WWW, a real HTTP request run in the background.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		readonly Task task;
		byte[] _bytes = new byte[0];
		string _error;
		public WWW(string url, byte[] postData)
		{
			task = Task.Run(async () =>
			{
				try
				{
					HttpResponseMessage r = postData == null ? await client.GetAsync(url) : await client.PostAsync(url, new ByteArrayContent(postData));
					_bytes = await r.Content.ReadAsByteArrayAsync();
					if (!r.IsSuccessStatusCode) _error = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
				catch (Exception e) { _error = e.Message; }
			});
		}
		bool waited;
		/// <summary>
		/// Settle is not in Unity: it blocks the caller once, for at most a second, on the request.
		/// </summary>
		internal bool Settle() { if (!waited) { waited = true; try { task.Wait(1000); } catch (AggregateException) { } } return isDone; }
		public bool isDone => task.IsCompleted;
		public string error => isDone ? _error : null;
		public byte[] bytes => isDone ? _bytes : new byte[0];
		public string text => System.Text.Encoding.UTF8.GetString(bytes);
		public void Dispose() { }
	}
}
