/*
 * Drives the menu's features from the first scene by tapping named buttons, then checks panels,
 * widgets, PlayerPrefs, the engine log and what the device recorded. Passing false to the base
 * constructor leaves the game unstarted, so each test can first seed PlayerPrefs or start the
 * local ranking server, and only then call StartToMenu. StartWebServer writes a score file and
 * points WebServerCallManager at the server, and OpenResults puts a finished round's result panel
 * over the menu. Dispose stops the server and resets the debug flag and the score per kill,
 * because those are static and outlive the test.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using WebServer;
using Xunit;

// The menu's jobs (PLAN.md 1-8, 20-21, 24-25, 27-28), from the start scene as play/ runs it.
// Covered elsewhere: job 4 GuiTests.HelpButtonOpensHelp_AroundShowsItsPicture_XClosesIt, job 7
// DeviceTests.WatchingTheVideoAdGivesTwoShields, job 26 DeviceTests.OfflineShowsTheNoticeAndNoAd,
// job 29 GuiTests.BackKeyAsksBeforeQuittingUnlessAnAdShows.
[Collection("Engine")]
public class MenuJobTests : GameRunner
{
	/// <summary>
	/// Set only by StartWebServer; tests that never start it leave it null.
	/// </summary>
	RankingServer _Server;

	public MenuJobTests() : base(false) {}

	public override void Dispose()
	{
		if (_Server != null) _Server.Dispose();
		GameDefine._IsDebugScreen = false;
		GameInfo._EnemyDiePlusScore = 1;
		base.Dispose();
	}

	// The web server stand-in in-process on a free loopback port, holding these keys' best scores.
	void StartWebServer(params (string key, int score)[] others)
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		// Binding to port 0 lets the system pick a free port; the listener is stopped so the
		// server can bind that same port.
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		string data = Path.Combine(_Dir, "scores.json");
		// Each key gets the same top and total score: ("a", 900) becomes
		// "a":{"top":900,"total":900}, and no keys gives "{}".
		File.WriteAllText(data, "{" + string.Join(",", others.Select(o => "\"" + o.key + "\":{\"top\":" + o.score + ",\"total\":" + o.score + "}")) + "}");
		_Server = new RankingServer(port, data, new Settings());
		_Server.Start();
		// GameRunner.Dispose puts back the URL it saved, so later tests do not reach this server.
		WebServerCallManager._URL = _Server.Url;
	}

	static int Shields { get { return AppInstance.Instance._GameData.GetShieldCount(); } }

	static T Widget<T>(MonoBehaviour panel, string name) where T : Component
	{
		return Helper.FindChildGameObject(panel.gameObject, name).GetComponent<T>();
	}

	// The results over the menu, as GUI_Continue opens them when a round ends with that score.
	static void OpenResults(int score)
	{
		// The result is pushed on the data stack before the panels are attached, and the kill
		// count is set to the same number.
		AppInstance.Instance._DataStackManager.Push(new DataStack_InGameResult { _Score = score, _WaveNumber = 1 });
		GameInfo._enemyKillCount = score;
		Panels.Attach<GUI_GameResult>(eGUIPanel_OnlyOne.GameResult);
		Panels.Attach<GUI_Menu>(eGUIPanel_OnlyOne.Menu);
		EngineHost.Frame();
	}

	static int CountLogged(string text) { return EngineHost.Log.Count(line => line.Contains(text)); }

	[Fact]
	public void Job01_LaunchShowsTheLogoThenTheMenuWithItsMusic()
	{
		EngineHost.LoadFirstScene(GameDefine._StrSceneName[0]);
		EngineHost.Frame();
		Assert.NotNull(Panels.GetScript<GUI_Logo>(eGUIPanel_OnlyOne.Logo));
		Assert.NotNull(ExcelDataManager.Instance.GetExcelData<ExcelData_Sound>().FindSoundInfo(1));
		// PlayerPrefs start empty in the temporary folder, so this is the first run and the
		// shortcut is added.
		Assert.True(AndroidDevice.ShortcutAdded);	// first run

		RunUntil(() => Panels.GetScript<GUI_Menu>(eGUIPanel_OnlyOne.Menu) != null, 10, "the menu did not open");
		Assert.Null(Panels.GetScript<GUI_Logo>(eGUIPanel_OnlyOne.Logo));
		Assert.NotNull(GameObject.Find("AppInstance"));	// kept through Logo -> Init (DontDestroyOnLoad)
		Assert.Contains("audio BGM_Title (loop)", EngineHost.Describe());
		Assert.True(Facebook.FB.IsInitialized);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void Job02_StartUpCallsFetchAKeyAndTheRankings()
	{
		StartWebServer(("other", 300));
		StartToMenu();
		RunUntil(() => Logged("WebServerCallManager : ranking tables"), 10, "no ranking reply");
		RunUntil(() => Logged("WebServerCallManager : user key"), 10, "no key reply");

		ServerData data = AppInstance.Instance._ServerData;
		// The key the server hands out is 32 characters long and is saved under "usky" for later
		// starts.
		Assert.Equal(32, data._Key.Length);
		Assert.Equal(data._Key, PlayerPrefs.GetString("usky"));
		// The server's one row, a score of 300, is the first entry of the top table.
		Assert.Equal(300, data._ThirtyRankingTables[(int)eRankingType.Top][0]);
		Assert.True(data._showSoulTaker);
	}

	[Fact]
	public void Job03_SoundOffMutesTheMusicAndIsKeptAfterARestart()
	{
		StartToMenu();
		Tap("Button_Sound_On");
		Assert.Equal(0f, GameObject.Find("BGM_Title").GetComponent<AudioSource>().volume);

		// The PlayerPrefs path is left unchanged, so the restart reads the sound setting saved
		// before it.
		EngineHost.Reset();
		AndroidDevice.Reset();
		StartToMenu();
		Assert.Contains("Button_Sound_Off", EngineHost.Describe());
		Assert.DoesNotContain("Button_Sound_On", EngineHost.Describe());
		Assert.Equal(0f, GameObject.Find("BGM_Title").GetComponent<AudioSource>().volume);

		Tap("Button_Sound_Off");
		Assert.Equal(1f, GameObject.Find("BGM_Title").GetComponent<AudioSource>().volume);
	}

	// GUI_Rank: scores 900, 500, 100 on the server and the player's best 500 is second place.
	[Fact]
	public void Job05_RankShowsThePlaceAmongTheScoresTheServerHolds()
	{
		StartWebServer(("a", 900), ("b", 100));
		// The player's own key and best scores are seeded so the start-up calls send them along;
		// with the server's two scores this gives the 3 rows awaited below.
		PlayerPrefs.SetString("usky", "me");
		PlayerPrefs.SetInt("igrtps", 500);
		PlayerPrefs.SetInt("igrtts", 500);
		StartToMenu();
		RunUntil(() => Logged("WebServerCallManager : ranking tables Top 3/"), 10, "no ranking reply");

		Tap("Button_Rank");
		GUI_Rank rank = Panels.GetScript<GUI_Rank>(eGUIPanel_OnlyOne.Rank);
		// Scores 900, 500 and 100 put the player's 500 second, shown as 2 with the "nd" mark, and
		// the goal names the 900 above it.
		Assert.Equal(2, Widget<UISpriteNumber>(rank, "Number_Top_Ranking").number);
		Assert.Equal("nd", Helper.FindChildGameObject(rank.gameObject, "Top").transform.FindChild("Ranking_Mark").GetComponent<UISprite>().spriteName);
		Assert.Equal("nd-", Helper.FindChildGameObject(rank.gameObject, "Total").transform.FindChild("Ranking_Mark").GetComponent<UISprite>().spriteName);
		Assert.StartsWith("If 900 KP", Helper.FindChildGameObject(rank.gameObject, "Top").transform.FindChild("Next_Goal").GetComponent<UILabel>().text);
	}

	// GUI_Rank: a score under every table row is the bottom 100%, and the label names the goal score.
	[Fact]
	public void RankBelowEveryRowShowsTheGoalForTop99Percent()
	{
		StartWebServer(("a", 900), ("b", 100));
		StartToMenu();
		// No player score is seeded here, so the table holds only the server's 2 rows.
		RunUntil(() => Logged("WebServerCallManager : ranking tables Top 2/"), 10, "no ranking reply");

		Tap("Button_Rank");
		GUI_Rank rank = Panels.GetScript<GUI_Rank>(eGUIPanel_OnlyOne.Rank);
		string goal = Helper.FindChildGameObject(rank.gameObject, "Top").transform.FindChild("Next_Goal").GetComponent<UILabel>().text;
		Assert.EndsWith("You are Top 99 %", goal);
		Assert.DoesNotContain("If 0 KP", goal);
	}

	[Fact]
	public void Job06_AchievementsButtonOpensThePlayGamesList()
	{
		StartToMenu();
		// The second of game time lets the sign-in finish before the button is tapped.
		Run(1f);	// signed in
		Tap("Button_Achieve");
		Assert.True(Logged("[device] GooglePlayGame_ShowAchieve() -> True"));
	}

	[Fact]
	public void Job08_BannerOpensTheCrossPromotionWithTheUserKey()
	{
		// The flag and key are seeded as if a server reply had already saved them, so the banner
		// shows and its link carries the key k1.
		PlayerPrefs.SetInt("IsShowSoulTaker", 1);	// as the last server reply said
		PlayerPrefs.SetString("usky", "k1");
		StartToMenu();
		Assert.StartsWith("tapped", Tap("Anchor_Bottom/Button"));
		Assert.True(Logged("OpenURL http://mobileportal.example/log/viking/crosspromotion/index.php?userid=k1"));

		// The banner flips every few seconds; its tween's end (GUI_Menu.OnFlipImg) rearms the next flip.
		TweenRotation flip = Helper.FindChildGameObject(Panels.GetScript<GUI_Menu>(eGUIPanel_OnlyOne.Menu).gameObject, "Anchor_Bottom").transform.FindChild("Button").GetComponent<TweenRotation>();
		// Each wait checks one step: a flip starts within 5 s, ends within 1 s, and a new flip is
		// started again after the end.
		RunUntil(() => flip.enabled, 5, "the banner did not flip");
		RunUntil(() => !flip.enabled, 1, "the flip did not end");
		RunUntil(() => flip.enabled, 5, "the banner did not flip again");
	}

	[Fact]
	public void Job20_FacebookShareOfANewBestGivesAShieldOnce()
	{
		StartToMenu();
		Run(1f);
		// A score of 7 on fresh PlayerPrefs is a new best, which the share buttons need.
		OpenResults(7);
		int before = Shields;

		Tap("FaceBook_Image Button");
		Run(2f);
		Assert.True(Logged("[facebook] Feed post"));
		Assert.Equal(before + 2, Shields);	// +1 for the post, +1 for First_Boast_Facebook
		// After one share the button reports that it is disabled, so the reward cannot be taken
		// twice.
		Assert.EndsWith("is disabled", Tap("FaceBook_Image Button"));
	}

	[Fact]
	public void Job21_TwitterShareOfANewBestGivesAShieldOnce()
	{
		StartToMenu();
		Run(1f);
		OpenResults(7);
		int before = Shields;

		Tap("Twitter_Image Button");
		Run(2f);
		// The tweet's text is the score alone.
		Assert.Equal(new[] { "7" }, AndroidDevice.Tweets);
		Assert.Equal(before + 2, Shields);	// +1 for the tweet, +1 for First_Boast_Twitter
		Assert.EndsWith("is disabled", Tap("Twitter_Image Button"));
	}

	[Fact]
	public void Job24_InterstitialsAtInitForAReturningPlayerAndAtTheFirstResult()
	{
		// This saved value makes the start behave as a returning player's, which shows an
		// interstitial at start-up.
		PlayerPrefs.SetString("ityig", "Y");
		StartToMenu();
		Assert.Equal(1, CountLogged("[device] showInterstitialAds()"));
		Run(0.5f);
		// Time is paused half a second in, while the ad shows, and runs again once the ad's length
		// has passed.
		Assert.Equal(0f, Time.timeScale);	// paused while the ad shows
		Run(AndroidDevice.InterstitialSeconds);
		Assert.Equal(1f, Time.timeScale);

		OpenResults(0);
		Run(AndroidDevice.InterstitialSeconds + 0.5f);
		OpenResults(0);
		Run(AndroidDevice.InterstitialSeconds + 0.5f);
		// Of the two results, only the first shows an ad, so the total is 2: one at start and one
		// at the first result.
		Assert.Equal(2, CountLogged("[device] showInterstitialAds()"));	// then once per 300 s
	}

	[Fact]
	public void Job25_SignInSyncsAchievementsAndPaysTheGoogleLoginOne()
	{
		AndroidDevice.DefineAchievements("ACH_01", "ACH_09");
		StartToMenu();
		Run(2f);

		// After sign-in, ACH_09 is unlocked and ACH_01 is not; on fresh PlayerPrefs the one shield
		// counted comes from this sign-in.
		Assert.True(AndroidDevice.Achievements["ACH_09"]);
		Assert.False(AndroidDevice.Achievements["ACH_01"]);
		Assert.Equal(1, Shields);
	}

	[Fact]
	public void Job27_MenuAndResultsLogTheirAnalyticsEvents()
	{
		StartToMenu();
		// This sequence makes a rank hit, a video hit from the title screen and a game-over
		// result, and each should log its analytics line.
		Run(1f);
		Tap("Button_Rank");
		Tap("Button_X");
		Tap("Button_Shield_Get");
		OpenResults(0);

		Assert.True(Logged("[flurry] New01_Rank_Hit {Data=1}"));
		Assert.True(Logged("[flurry] New01_Video_Hit_Location {Data=Title}"));
		Assert.True(Logged("[flurry] New01_InGame_GameOver_WaveNumber"));
	}

	[Fact]
	public void Job28_DebugPanelAndOverlay()
	{
		GameDefine._IsDebugScreen = true;
		StartToMenu();
		Run(1.5f);
		// After 1.5 s at 30 frames per second, the overlay shows a frame rate of 30.
		Assert.Contains("OnGUI label \"Frame : 30\"", EngineHost.Describe());
		int before = Shields;

		Tap("Button_ShieldUp");
		Tap("Button_Score1000Fix");
		Tap("Button_Off");
		// The shield button adds 100 shields, the score button sets 1000 points per kill, and Off
		// closes the debug panel.
		Assert.Equal(before + 100, Shields);
		Assert.Equal(1000, GameInfo._EnemyDiePlusScore);
		Assert.Null(Panels.GetScript<GUI_Debug>(eGUIPanel_OnlyOne.Debug));
	}

	// GUI_Rank's goal under the percentile rows as saved: Top 750 between 0% 1000 and 0.5% 500 is 0.25%,
	// and 850 is 0.15%; Total 500 between 1.5% 600 and 2% 400, rows under a percent apart, is 1.75%.
	[Fact]
	public void RankGoalAboveThePlayersPercentInsideAndOutsideTheTopPercent()
	{
		// Each percentile table is seeded as a count under key_n, plus a percent under key_p_i and
		// a score under key_s_i for each row i, in the layout GUI_Rank reads.
		foreach ((string t, float p, int score) in new[] { ("tprt", 0f, 1000), ("tprt", 0.5f, 500), ("ttrt", 0f, 1000), ("ttrt", 1.5f, 600), ("ttrt", 2f, 400) })
		{
			int n = PlayerPrefs.GetInt(t + "_n");
			PlayerPrefs.SetFloat(t + "_p_" + n, p);
			PlayerPrefs.SetInt(t + "_s_" + n, score);
			PlayerPrefs.SetInt(t + "_n", n + 1);
		}
		PlayerPrefs.SetInt("igrtps", 750);
		PlayerPrefs.SetInt("igrtts", 500);
		StartToMenu();

		Tap("Button_Rank");
		GUI_Rank rank = Panels.GetScript<GUI_Rank>(eGUIPanel_OnlyOne.Rank);
		// Worked number for Top: from 1000 at 0% to 500 at 0.5%, 0.15% gives 1000 - 0.3 × 500 =
		// 850.
		Assert.StartsWith("If 850 KP", Helper.FindChildGameObject(rank.gameObject, "Top").transform.FindChild("Next_Goal").GetComponent<UILabel>().text);
		Assert.StartsWith("If 900 KP", Helper.FindChildGameObject(rank.gameObject, "Total").transform.FindChild("Next_Goal").GetComponent<UILabel>().text);
	}
}
