// Stand-in for the Unity engine's WWW: a real HTTP GET (text, bytes, error, isDone, progress);
// LoadFromCacheOrDownload also keeps the bundle under persistentDataPath for Caching.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<byte[]> task;
		readonly string cacheFile;
		public string url { get; private set; }

		public WWW(string url) : this(url, null) { }

		WWW(string url, string cacheFile)
		{
			this.url = url;
			this.cacheFile = cacheFile;
			if (cacheFile != null && File.Exists(cacheFile)) task = Task.FromResult(File.ReadAllBytes(cacheFile));
			else task = Fetch();
		}

		async Task<byte[]> Fetch()
		{
			using (HttpResponseMessage response = await client.GetAsync(url).ConfigureAwait(false))
			{
				response.EnsureSuccessStatusCode();
				byte[] data = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
				if (cacheFile != null)
				{
					Directory.CreateDirectory(Path.GetDirectoryName(cacheFile));
					File.WriteAllBytes(cacheFile, data);
				}
				return data;
			}
		}

		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			return new WWW(url, Caching.FileFor(url, version));
		}

		public bool isDone { get { return task.IsCompleted; } }
		public float progress { get { return isDone ? 1f : 0f; } }
		public string error
		{
			get
			{
				if (!task.IsCompleted || !task.IsFaulted) return null;
				Exception e = task.Exception.GetBaseException();
				return string.IsNullOrEmpty(e.Message) ? e.GetType().Name : e.Message;
			}
		}
		public byte[] bytes { get { return error == null && isDone ? task.Result : new byte[0]; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
		public AssetBundle assetBundle { get { return error == null && isDone ? new AssetBundle(text) : null; } }

		// Waits in real time for a download; used where the engine would block on a frame.
		internal void Wait() { try { task.Wait(); } catch (AggregateException) { } }

		public void Dispose() { }
	}
}
