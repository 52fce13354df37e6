/*
 * Runs WebServerCallManager's key and ranking calls against an in-process RankingServer on a
 * loopback port. It checks what ServerData holds in memory and what a new ServerData reads back
 * from saved prefs. Each test instance gets its own temp directory for PlayerPrefs and scores, a
 * reset EngineHost, fresh AppInstance services and a free port. Dispose stops the server, restores
 * the static URL and deletes the directory. Replies arrive asynchronously, so tests pump frames
 * until the manager has logged the expected total number of outcomes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using WebServer;
using Xunit;

// Job 2: the start-up web calls (WebServerCallManager) against the web server stand-in, run
// in-process on a free loopback port.
[Collection("Engine")]
public class WebServerTests : IDisposable
{
	/// <summary>
	/// A fresh directory per test instance keeps prefs and scores from leaking between tests.
	/// </summary>
	readonly string _Dir = Path.Combine(Path.GetTempPath(), "webserver-tests-" + Guid.NewGuid().ToString("N"));
	/// <summary>
	/// _URL is static, so it is saved here and restored in Dispose.
	/// </summary>
	readonly string _SavedURL = WebServerCallManager._URL;
	readonly int _Port;
	RankingServer _Server;

	public WebServerTests()
	{
		Directory.CreateDirectory(_Dir);
		EngineHost.PlayerPrefsPath = Path.Combine(_Dir, "PlayerPrefs.json");
		EngineHost.Reset();
		AppInstance.CreateInstance();
		AppInstance.Instance._ServerData = new ServerData();
		AppInstance.Instance._WebServerCallManager = new WebServerCallManager();

		// Binding port 0 makes the OS pick a free port; the listener is stopped so RankingServer
		// can bind that port later.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		_Port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		WebServerCallManager._URL = "http://127.0.0.1:" + _Port + "/";
	}

	public void Dispose()
	{
		if (_Server != null)
			_Server.Dispose();
		WebServerCallManager._URL = _SavedURL;
		Directory.Delete(_Dir, true);
	}

	void StartServer()
	{
		// This ads order is what EmptyRankingClearsTheTablesAndKeepsTheSettings expects to find
		// copied into _VideoAdsOrder.
		_Server = new RankingServer(_Port, Path.Combine(_Dir, "scores.json"), new Settings { VideoAdsOrder = new[] { 2, 0, 1 } });
		_Server.Start();
	}

	// Runs frames until the manager has logged `replies` outcomes (reply read or call failed).
	static void RunUntilReplies(int replies)
	{
		Stopwatch watch = Stopwatch.StartNew();
		// The count covers every matching log line since the test began, so callers pass a running
		// total, such as 4 after the fourth call.
		while (EngineHost.Log.Count(l => l.Contains("WebServerCallManager :")) < replies)
		{
			Assert.True(watch.Elapsed < TimeSpan.FromSeconds(10), "no reply from the web calls");
			EngineHost.Frame();
			Thread.Sleep(5);
		}
	}

	static ServerData Data { get { return AppInstance.Instance._ServerData; } }

	[Fact]
	public void MissingServerKeepsWhatServerDataLastSaved()
	{
		// No server is started here, so the call fails, and both the live and the reloaded data
		// must still match what was saved.
		Data._Key = "saved-key";
		Data._ThirtyRankingTables[(int)eRankingType.Top].Add(0, 700);
		Data._showSoulTaker = true;
		Data.Save();

		AppInstance.Instance._WebServerCallManager.Rq_T_Ranking(Data._Key, 100, 200);
		RunUntilReplies(1);

		ServerData reloaded = new ServerData();
		foreach (ServerData data in new[] { Data, reloaded })
		{
			Assert.Equal("saved-key", data._Key);
			Assert.Equal(700, data._ThirtyRankingTables[(int)eRankingType.Top][0]);
			Assert.True(data._showSoulTaker);
		}
	}

	[Fact]
	public void EmptyRankingClearsTheTablesAndKeepsTheSettings()
	{
		Data._ThirtyRankingTables[(int)eRankingType.Total].Add(0, 5000);
		Data.Save();
		StartServer();

		// First run: no key yet, so no scores are stored and the ranking is empty.
		AppInstance.Instance._WebServerCallManager.Rq_T_Ranking("", 0, 0);
		RunUntilReplies(1);

		ServerData reloaded = new ServerData();
		foreach (ServerData data in new[] { Data, reloaded })
		{
			Assert.Empty(data._ThirtyRankingTables[(int)eRankingType.Total]);
			Assert.Empty(data._RankingTables[(int)eRankingType.Top]);
			Assert.Equal(new[] { 2, 0, 1 }, data._VideoAdsOrder);
			// A completed call records today's date as _ServerCallDate.
			Assert.Equal(DateTime.Today, data._ServerCallDate);
		}
	}

	[Fact]
	public void RankingFollowsTheScoresOfTwoKeys()
	{
		StartServer();
		WebServerCallManager manager = AppInstance.Instance._WebServerCallManager;

		manager.Rq_User_Key();
		RunUntilReplies(1);
		string firstKey = Data._Key;
		manager.Rq_T_Ranking(firstKey, 300, 1000);
		RunUntilReplies(2);

		// A second player on another phone.
		Data._Key = string.Empty;
		manager.Rq_User_Key();
		RunUntilReplies(3);
		Assert.NotEqual(firstKey, Data._Key);
		Assert.NotEmpty(Data._Key);
		manager.Rq_T_Ranking(Data._Key, 800, 900);
		RunUntilReplies(4);

		ServerData reloaded = new ServerData();
		// Both keys' scores are listed highest first: Top holds 800 then 300, and Total holds 1000
		// then 900.
		Assert.Equal(new[] { 800, 300 }, reloaded._ThirtyRankingTables[(int)eRankingType.Top].Values);
		Assert.Equal(new[] { 1000, 900 }, reloaded._ThirtyRankingTables[(int)eRankingType.Total].Values);
		ServerData.RankingData best = reloaded._RankingTables[(int)eRankingType.Top][0];
		ServerData.RankingData last = reloaded._RankingTables[(int)eRankingType.Top][reloaded._RankingTables[0].Count - 1];
		// With two entries, the best ranks at 0 percent and the last at 100 percent.
		Assert.Equal((0f, 800), (best._Percent, best._Score));
		Assert.Equal((100f, 300), (last._Percent, last._Score));
	}
}
