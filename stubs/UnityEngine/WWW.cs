// Stand-in for the Unity engine (UnityEngine) written for this project: WWW does real HTTP through
// HttpClient (and reads file:// URLs); WWWForm builds url-encoded or multipart bodies. AssetBundle
// exists for the one loader that names it (never reached: no bundles).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		readonly List<(string name, byte[] data, string file, string mime)> _fields = new List<(string, byte[], string, string)>();
		readonly string _boundary = "----UnityForm" + Guid.NewGuid().ToString("N");
		bool _binary;

		public void AddField(string fieldName, string value) { _fields.Add((fieldName, Encoding.UTF8.GetBytes(value ?? ""), null, null)); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType = null)
		{
			_binary = true;
			_fields.Add((fieldName, contents ?? new byte[0], fileName ?? fieldName + ".dat", mimeType ?? "application/octet-stream"));
		}

		public Dictionary<string, string> headers
		{
			get
			{
				return new Dictionary<string, string>
				{
					{ "Content-Type", _binary ? "multipart/form-data; boundary=\"" + _boundary + "\"" : "application/x-www-form-urlencoded" }
				};
			}
		}

		public byte[] data
		{
			get
			{
				MemoryStream m = new MemoryStream();
				void W(string s) { byte[] b = Encoding.UTF8.GetBytes(s); m.Write(b, 0, b.Length); }
				if (!_binary)
				{
					bool first = true;
					foreach (var f in _fields)
					{
						if (!first) W("&");
						first = false;
						W(Uri.EscapeDataString(f.name) + "=" + Uri.EscapeDataString(Encoding.UTF8.GetString(f.data)));
					}
					return m.ToArray();
				}
				foreach (var f in _fields)
				{
					W("--" + _boundary + "\r\n");
					if (f.file == null) W("Content-Disposition: form-data; name=\"" + f.name + "\"\r\n\r\n");
					else W("Content-Disposition: form-data; name=\"" + f.name + "\"; filename=\"" + f.file + "\"\r\nContent-Type: " + f.mime + "\r\n\r\n");
					m.Write(f.data, 0, f.data.Length);
					W("\r\n");
				}
				W("--" + _boundary + "--\r\n");
				return m.ToArray();
			}
		}
	}

	public sealed class WWW : IDisposable
	{
		static readonly HttpClient _http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		readonly Task _task;
		byte[] _bytes = new byte[0];
		string _error;
		volatile bool _done;
		Dictionary<string, string> _responseHeaders = new Dictionary<string, string>();

		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
		public WWW(string url, byte[] postData) : this(url, postData, null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			_task = Task.Run(() => Fetch(url, postData, headers));
		}

		async Task Fetch(string url, byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
				{
					string path = new Uri(url).LocalPath;
					if (File.Exists(path)) _bytes = File.ReadAllBytes(path);
					else _error = "Couldn't open file " + path;
					return;
				}
				HttpRequestMessage req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
				string contentType = null;
				if (headers != null)
					foreach (var h in headers)
					{
						if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) contentType = h.Value;
						else req.Headers.TryAddWithoutValidation(h.Key, h.Value);
					}
				if (postData != null)
				{
					req.Content = new ByteArrayContent(postData);
					req.Content.Headers.TryAddWithoutValidation("Content-Type", contentType ?? "application/x-www-form-urlencoded");
				}
				using (HttpResponseMessage res = await _http.SendAsync(req).ConfigureAwait(false))
				{
					_bytes = await res.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					Dictionary<string, string> hs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
					foreach (var h in res.Headers) hs[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
					foreach (var h in res.Content.Headers) hs[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
					hs["STATUS"] = "HTTP/1.1 " + (int)res.StatusCode + " " + res.ReasonPhrase;
					_responseHeaders = hs;
					if (!res.IsSuccessStatusCode) _error = (int)res.StatusCode + " " + res.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				_error = e is TaskCanceledException ? "Request timeout" : e.GetBaseException().Message;
			}
			finally { _done = true; }
		}

		public string url { get; private set; }
		// A frame waits up to its own length for a pending reply, so frame time keeps pace with the request (as on a phone).
		public bool isDone { get { if (!_done) _task.Wait((int)(EngineHost.FrameStep * 1000)); return _done; } }
		public string error { get { return _done ? _error : null; } }
		public byte[] bytes { get { return _done ? _bytes : new byte[0]; } }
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
