// Stand-in for the game's web server (called by src/WebServerCallManager.cs): HTTP on
// 127.0.0.1. It issues user keys, stores each key's best and total scores as sent (a JSON file),
// and answers the ranking tables computed from the stored scores of all keys, with the ad orders
// and the cross-promotion flag, which are settings of this stand-in.
//   GET /user_key                          -> {"key":"..."}
//   GET /t_ranking?key=K&top=B&total=T     -> {"Top":{"thirty":[..],"percent":[{"percent":p,"score":s},..]},
//                                              "Total":{..}, "video_ads_order":[..],
//                                              "interstitial_ads_order":[..], "show_soul_taker":b}
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace WebServer
{
	public class Settings
	{
		public int[] VideoAdsOrder = { 0, 1, 2 };
		public int[] InterstitialAdsOrder = { 0, 1, 2 };
		public bool ShowSoulTaker = true;
	}

	public class Scores
	{
		public int top { get; set; }
		public int total { get; set; }
	}

	public class RankingServer : IDisposable
	{
		// Rows of the percentile table: the score needed to be in the top p percent.
		static readonly int[] Percents = { 0, 1, 2, 3, 5, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100 };

		readonly string _DataPath;
		readonly Settings _Settings;
		readonly Dictionary<string, Scores> _Users;
		readonly object _Lock = new object();
		HttpListener _Listener;
		Thread _Thread;

		public RankingServer(int port, string dataPath, Settings settings)
		{
			Url = "http://127.0.0.1:" + port + "/";
			_DataPath = dataPath;
			_Settings = settings ?? new Settings();
			_Users = File.Exists(dataPath)
				? JsonSerializer.Deserialize<Dictionary<string, Scores>>(File.ReadAllText(dataPath)) ?? new Dictionary<string, Scores>()
				: new Dictionary<string, Scores>();
		}

		public string Url { get; }

		public void Start()
		{
			_Listener = new HttpListener();
			_Listener.Prefixes.Add(Url);
			_Listener.Start();
			_Thread = new Thread(Serve) { IsBackground = true, Name = "WebServer" };
			_Thread.Start();
		}

		public void Dispose()
		{
			if (_Listener != null)
			{
				_Listener.Close();
				_Listener = null;
			}
		}

		void Serve()
		{
			while (true)
			{
				HttpListenerContext context;
				try
				{
					context = _Listener.GetContext();
				}
				catch (Exception)
				{
					return; // closed
				}

				int status;
				string body = Handle(context.Request.Url.AbsolutePath, context.Request.QueryString, out status);
				Console.WriteLine("[webserver] " + context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery + " -> " + status);
				byte[] bytes = Encoding.UTF8.GetBytes(body);
				context.Response.StatusCode = status;
				context.Response.ContentType = "application/json";
				context.Response.ContentLength64 = bytes.Length;
				context.Response.OutputStream.Write(bytes, 0, bytes.Length);
				context.Response.Close();
			}
		}

		public string Handle(string path, NameValueCollection query, out int status)
		{
			lock (_Lock)
			{
				status = 200;
				switch (path.TrimEnd('/'))
				{
				case "/user_key":
					{
						// A key's scores are stored when it first sends them.
						string key = Guid.NewGuid().ToString("N");
						return JsonSerializer.Serialize(new { key });
					}
				case "/t_ranking":
					{
						string key = query["key"] ?? "";
						int top, total;
						if (!int.TryParse(query["top"], out top) || !int.TryParse(query["total"], out total))
						{
							status = 400;
							return JsonSerializer.Serialize(new { error = "top and total must be integers" });
						}
						if (key != "")
						{
							_Users[key] = new Scores { top = top, total = total };
							SaveData();
						}
						return JsonSerializer.Serialize(new Dictionary<string, object>
						{
							{ "Top", Table(_Users.Values.Select(s => s.top)) },
							{ "Total", Table(_Users.Values.Select(s => s.total)) },
							{ "video_ads_order", _Settings.VideoAdsOrder },
							{ "interstitial_ads_order", _Settings.InterstitialAdsOrder },
							{ "show_soul_taker", _Settings.ShowSoulTaker },
						});
					}
				}
				status = 404;
				return JsonSerializer.Serialize(new { error = "unknown call " + path });
			}
		}

		/// <summary>The top thirty scores, descending, and the percentile rows, percent rising.</summary>
		static object Table(IEnumerable<int> scores)
		{
			List<int> sorted = scores.OrderByDescending(s => s).ToList();
			var percent = new List<object>();
			if (sorted.Count > 0)
			{
				foreach (int p in Percents)
				{
					int index = Math.Clamp((int)Math.Ceiling(p / 100.0 * sorted.Count) - 1, 0, sorted.Count - 1);
					percent.Add(new { percent = (double)p, score = sorted[index] });
				}
			}
			return new { thirty = sorted.Take(30).ToList(), percent };
		}

		void SaveData()
		{
			string dir = Path.GetDirectoryName(Path.GetFullPath(_DataPath));
			Directory.CreateDirectory(dir);
			string temp = _DataPath + ".tmp";
			File.WriteAllText(temp, JsonSerializer.Serialize(_Users, new JsonSerializerOptions { WriteIndented = true }));
			File.Move(temp, _DataPath, true);
		}
	}
}
