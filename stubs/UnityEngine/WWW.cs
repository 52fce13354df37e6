// Stand-in for the Unity engine (UnityEngine) written for this project: WWW does a real HTTP GET
// through HttpClient; WWWForm holds the fields added to it. AssetBundle exists for the one loader
// that names it (never reached: no bundles).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		readonly List<(string name, byte[] data)> _fields = new List<(string, byte[])>();

		public void AddField(string fieldName, string value) { _fields.Add((fieldName, Encoding.UTF8.GetBytes(value ?? ""))); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName) { _fields.Add((fieldName, contents ?? new byte[0])); }
	}

	public sealed class WWW : IDisposable
	{
		static readonly HttpClient _http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		readonly Task _task;
		byte[] _bytes = new byte[0];
		string _error;
		volatile bool _done;

		public WWW(string url)
		{
			_task = Task.Run(() => Fetch(url));
		}

		async Task Fetch(string url)
		{
			try
			{
				using (HttpResponseMessage res = await _http.GetAsync(url).ConfigureAwait(false))
				{
					_bytes = await res.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					if (!res.IsSuccessStatusCode) _error = (int)res.StatusCode + " " + res.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				_error = e is TaskCanceledException ? "Request timeout" : e.GetBaseException().Message;
			}
			finally { _done = true; }
		}

		// A frame waits up to its own length for a pending reply, so frame time keeps pace with the request (as on a phone).
		public bool isDone { get { if (!_done) _task.Wait((int)(EngineHost.FrameStep * 1000)); return _done; } }
		public string error { get { return _done ? _error : null; } }
		public string text
		{
			get
			{
				if (!_done) return "";
				string s = Encoding.UTF8.GetString(_bytes);
				return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
			}
		}
		public AssetBundle assetBundle { get { return null; } }
		public void Dispose() { }

		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
	}

	public sealed class AssetBundle : Object
	{
		public Object mainAsset { get { return null; } }
		public Object[] LoadAll(Type type) { return new Object[0]; }
		public void Unload(bool unloadAllLoadedObjects) { }
	}
}
