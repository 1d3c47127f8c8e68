// Stand-in for Unity's WWW: an HTTP GET through one shared HttpClient, started at construction and polled
// through isDone; file:// URLs read the file. The environment variable WWW_REDIRECT
// ("hostA=http://127.0.0.1:8123,hostB=...") sends a URL whose host is hostA to the given address instead.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient client = new HttpClient();

		readonly CancellationTokenSource cancel = new CancellationTokenSource();
		readonly Task task;
		volatile bool done;
		byte[] _bytes;
		string _error;

		public WWW(string url)
		{
			task = Fetch(Redirect(url));
		}

		static string Redirect(string url)
		{
			string map = Environment.GetEnvironmentVariable("WWW_REDIRECT");
			Uri uri;
			if (string.IsNullOrEmpty(map) || !Uri.TryCreate(url, UriKind.Absolute, out uri)) return url;
			foreach (var entry in map.Split(','))
			{
				int eq = entry.IndexOf('=');
				if (eq > 0 && string.Equals(entry.Substring(0, eq).Trim(), uri.Host, StringComparison.OrdinalIgnoreCase))
					return entry.Substring(eq + 1).Trim().TrimEnd('/') + uri.PathAndQuery;
			}
			return url;
		}

		async Task Fetch(string target)
		{
			try
			{
				if (target.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
				{
					_bytes = await File.ReadAllBytesAsync(new Uri(target).LocalPath, cancel.Token);
				}
				else
				{
					using (var response = await client.GetAsync(target, cancel.Token))
					{
						_bytes = await response.Content.ReadAsByteArrayAsync(cancel.Token);
						if (!response.IsSuccessStatusCode)
							_error = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			}
			catch (Exception e)
			{
				_error = e.Message;
				_bytes = new byte[0];
			}
			done = true;
		}

		public bool isDone { get { return done; } }
		public float progress { get { return done ? 1f : 0f; } }
		public string error { get { return done ? _error : null; } }
		public byte[] bytes { get { return done ? _bytes : new byte[0]; } }
		public string text { get { return done ? Encoding.UTF8.GetString(_bytes) : ""; } }

		/// A new texture from the downloaded image each time it is read.
		public Texture2D texture
		{
			get
			{
				var tex = new Texture2D(2, 2);
				tex.LoadImage(bytes);
				return tex;
			}
		}

		public override bool keepWaiting { get { return !done; } }

		public void Dispose()
		{
			cancel.Cancel();
		}
	}
}
