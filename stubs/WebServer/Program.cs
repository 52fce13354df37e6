// Stand-in for the game's web server: the console start of RankingServer.
//   dotnet run --project stubs/WebServer -- [--port 8780] [--data FILE]
//       [--video-ads-order 0,1,2] [--interstitial-ads-order 0,1,2] [--cross-promotion true|false]
// Port and data file also from WEB_SERVER_PORT / WEB_SERVER_DATA. Default data file:
// webserver-data.json beside the program. Runs until Ctrl+C or until it is stopped.
using System;
using System.IO;
using System.Linq;
using System.Threading;

namespace WebServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int port = int.Parse(Environment.GetEnvironmentVariable("WEB_SERVER_PORT") ?? "8780");
			string data = Environment.GetEnvironmentVariable("WEB_SERVER_DATA") ?? Path.Combine(AppContext.BaseDirectory, "webserver-data.json");
			Settings settings = new Settings();

			for (int i = 0; i < args.Length; i += 2)
			{
				string value = i + 1 < args.Length ? args[i + 1] : "";
				switch (args[i])
				{
				case "--port": port = int.Parse(value); break;
				case "--data": data = value; break;
				case "--video-ads-order": settings.VideoAdsOrder = value.Split(',').Select(int.Parse).ToArray(); break;
				case "--interstitial-ads-order": settings.InterstitialAdsOrder = value.Split(',').Select(int.Parse).ToArray(); break;
				case "--cross-promotion": settings.ShowSoulTaker = bool.Parse(value); break;
				default:
					Console.Error.WriteLine("unknown option " + args[i]);
					return 2;
				}
			}

			using (RankingServer server = new RankingServer(port, data, settings))
			{
				server.Start();
				Console.WriteLine("[webserver] listening on " + server.Url + ", scores in " + Path.GetFullPath(data));
				ManualResetEvent stop = new ManualResetEvent(false);
				Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
				AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();
				stop.WaitOne();
			}
			return 0;
		}
	}
}
