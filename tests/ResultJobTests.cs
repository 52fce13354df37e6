using System.IO;
using UnityEngine;
using Xunit;

// Jobs 15-19, 22 and 23 (PLAN.md "Scope"): a round lost from the menu's Play button (the ball left
// unlaunched, so the enemies reach the line), then the continue offer, the results over the menu,
// the replay and the pause, as play/ drives them.
[Collection("Engine")]
public class ResultJobTests : GameRunner
{
	static GUI_Continue Continue { get { return Panels.GetScript<GUI_Continue>(eGUIPanel_OnlyOne.Continue); } }
	static GUI_GameResult Result { get { return Panels.GetScript<GUI_GameResult>(eGUIPanel_OnlyOne.GameResult); } }
	static int Shields { get { return AppInstance.Instance._GameData.GetShieldCount(); } }

	static GameObject Find(string path) { return GameObject.Find("UI Root(Clone)/Camera/" + path); }
	static int Number(string path) { return Find(path).GetComponent<UISpriteNumber>().number; }
	static bool Shown(string path) { GameObject go = Find(path); return go != null && go.activeInHierarchy; }

	static int Living()
	{
		EnemyManager enemies = AppInstance.Instance._EnemyManager;
		int n = 0;
		for (int i = 0; i < enemies.GetNumCharacter_Visible(); ++i)
			if (enemies.GetCharacter_Visible(i).GetAction_Pattern().GetActionPatternType() != eActionPatternType.eActionPattern_Die) n++;
		return n;
	}

	static void StartGame()
	{
		Tap("Button_Play");
		RunUntil(() => Panels.GetScript<GUI_InGame_StartHelp>(eGUIPanel_OnlyOne.InGame_StartHelp) != null, 15, "the game did not start");
	}

	// Launches the ball straight ahead, as play/'s press/drag/release on the floor.
	static void Launch()
	{
		EngineHost.Touch(TouchPhase.Began, new Vector2(360, 400)); EngineHost.Frame();
		EngineHost.Touch(TouchPhase.Moved, new Vector2(365, 400)); EngineHost.Frame();
		EngineHost.Touch(TouchPhase.Ended, new Vector2(365, 400)); EngineHost.Frame();
	}

	static void LoseToContinue()
	{
		RunUntil(() => Continue != null, 120, "the round did not end with the continue offer");
	}

	// After a continue: the meteors have cleared the arena and the round goes on with x5 spin.
	static void WaitForPlayAgain()
	{
		RunUntil(() => Shown("InGame(Clone)/Anchor_Bottom/SpinGauge/Number_Spin_Multiple")
			&& Number("InGame(Clone)/Anchor_Bottom/SpinGauge/Number_Spin_Multiple") == 5, 10, "play did not resume");
	}

	[Fact]
	public void Job15_EnemiesReachingTheLineOpenTheTrapAndShowGameOver()
	{
		StartGame();
		RunUntil(() => Panels.GetScript<GUI_GameOver>(eGUIPanel_OnlyOne.GameOver) != null, 120, "no game over");
		Assert.True(GameInfo._IsGameOver);
		Assert.False(GameInfo._IsInGamePlaying);
		Assert.True(Logged("play (loop) BGM_Result"));
		Character_Trap trap = AppInstance.Instance._CharacterManager.GetCharacter_Trap();
		Assert.Equal(eActionPatternType.eActionPattern_Trap_Open, trap.GetAction_Pattern().GetActionPatternType());
		Run(1.5f);
		Assert.True(Logged("OnDone_Event : Trap_Falling"));
		Assert.Null(Continue);			// the banner stays 2 s
		Run(0.7f);
		Assert.NotNull(Continue);
		Assert.Null(Panels.GetScript<GUI_GameOver>(eGUIPanel_OnlyOne.GameOver));
	}

	[Fact]
	public void Job16_ShieldContinueClearsTheArenaResumesAndDoublesThePrice()
	{
		Tap("Button_Shield_Get");		// the menu's video ad: +2
		Run(4);
		Assert.Equal(2, Shields);
		StartGame();
		LoseToContinue();
		Assert.Equal(1, Number("Continue(Clone)/Anchor_Center/Number_Shield_Need"));
		Assert.StartsWith("tapped", Tap("Button_Shield_Continue"));
		Assert.Equal(1, Shields);
		Assert.Null(Continue);
		Assert.False(GameInfo._IsGameOver);
		Assert.Equal(1, GameInfo._DrameTor_Continue_Count);
		Run(2.5f);						// the last meteor (1.8 s) kills every enemy in sight
		Assert.Equal(0, Living());
		WaitForPlayAgain();
		Assert.Equal(eActionPatternType.eActionPattern_Trap_Close, AppInstance.Instance._CharacterManager.GetCharacter_Trap().GetAction_Pattern().GetActionPatternType());
		Assert.Equal(2, EngineHost.Log.FindAll(l => l.Contains("play (loop) BGM_InGame")).Count);
		LoseToContinue();
		Assert.Equal(2, Number("Continue(Clone)/Anchor_Center/Number_Shield_Need"));
	}

	[Fact]
	public void Job17_VideoContinueResumesFreeAndTheNextLossGoesToTheResults()
	{
		StartGame();
		LoseToContinue();
		Assert.Equal(0, Number("Continue(Clone)/Anchor_Center/Number_Shield_Total"));
		Assert.False(Shown("Continue(Clone)/Anchor_Center/Button_Shield_Continue"));	// too few shields: only the video
		Assert.EndsWith("inactive", Tap("Button_Shield_Continue"));
		Assert.StartsWith("tapped", Tap("Button_Ads_Free"));
		Run(4);							// the video plays to its end
		Assert.Null(Continue);
		WaitForPlayAgain();
		Assert.Equal(0, Shields);
		Assert.Equal(1, GameInfo._DrameTor_Continue_Count);
		bool offered = false;
		RunUntil(() => { offered |= Continue != null; return Result != null; }, 120, "the second loss did not show the results");
		Assert.False(offered);			// no second offer after a video continue
		Assert.NotNull(Panels.GetScript<GUI_Menu>(eGUIPanel_OnlyOne.Menu));
	}

	[Fact]
	public void Job18_DoubleTapOnTheSkipDeclinesTheContinue()
	{
		StartGame();
		LoseToContinue();
		Tap("Button_HideContinue");
		Tap("Button_HideContinue");
		Assert.Null(Continue);
		Assert.NotNull(Result);
		Assert.NotNull(Panels.GetScript<GUI_Menu>(eGUIPanel_OnlyOne.Menu));
	}

	[Fact]
	public void SingleTapOnTheSkipDoesNotSkip_TheCountdownEndsTheOffer()
	{
		StartGame();
		LoseToContinue();
		Tap("Button_HideContinue");
		Run(0.5f);
		Assert.NotNull(Continue);
		Tap("Button_HideContinue");		// a new first tap, 0.5 s after the other
		Assert.NotNull(Continue);
		Run(3);
		Assert.Null(Continue);
		Assert.NotNull(Result);
	}

	[Fact]
	public void Job19_ResultsRecordTheScoreCountersAndAchievementAndSaveThem()
	{
		StartGame();
		Launch();
		LoseToContinue();
		Tap("Button_HideContinue");
		Tap("Button_HideContinue");
		int kills = GameInfo._enemyKillCount, score = AppInstance.Instance._GameData._InGameResult_CurrScore;
		Assert.True(score > 0 && kills > 0, "the ball killed nothing");
		Assert.Equal(kills, Number("GameResult(Clone)/Anchor_Center/Number_CurrKill"));
		Assert.Equal(score, Number("GameResult(Clone)/Anchor_Center/Number_TopKill"));
		Assert.Equal(score - kills, Number("GameResult(Clone)/Anchor_Center/Number_TotalKill"));
		Assert.True(Shown("GameResult(Clone)/Anchor_Center/BestMark"));		// a new best
		Assert.True(Shown("GameResult(Clone)/Anchor_Center/ShowOff"));
		Assert.True(Logged("GooglePlayGame_UnlockAchieve(ACH_01) -> True"));	// FirstGame: +1 shield
		Assert.Equal(1, Shields);
		string saved = File.ReadAllText(EngineHost.PlayerPrefsPath);
		foreach (string pair in new[] { "\"igrtps\": " + score, "\"igrtts\": " + score, "\"igcot\": 1", "\"rlycot\": 0", "\"sldc\": 1" })
			Assert.Contains(pair, saved);
	}

	[Fact]
	public void Job22_PlayAgainFromTheResultsGoesThroughInGameAfterToANewRound()
	{
		StartGame();
		LoseToContinue();
		Tap("Button_HideContinue");
		Tap("Button_HideContinue");
		Tap("Button_Play");
		Assert.Equal(eSceneType.eSceneType_InGameAfter, AppInstance.Instance._SceneManager._eCurrSceneType);
		Assert.NotNull(Panels.GetScript<GUI_Loading>(eGUIPanel_OnlyOne.Loading));
		RunUntil(() => AppInstance.Instance._SceneManager.GetScene_InGame() != null, 3, "InGameAfter did not go on to InGame");
		Assert.True(Logged("[scene] loaded InGameAfter"));
		RunUntil(() => Panels.GetScript<GUI_InGame_Start>(eGUIPanel_OnlyOne.InGame_Start) != null, 15, "no start message");
		Run(2);							// the new round's start message runs its time (2.5 s)
		Assert.NotNull(Panels.GetScript<GUI_InGame_Start>(eGUIPanel_OnlyOne.InGame_Start));
		RunUntil(() => Panels.GetScript<GUI_InGame_StartHelp>(eGUIPanel_OnlyOne.InGame_StartHelp) != null, 3, "the new round did not start");
		Assert.Equal(1, GameInfo._CurrWave);
		Assert.Null(Result);
	}

	[Fact]
	public void Job23_ResumingTheAppDuringPlayPausesUntilPlayIsTapped()
	{
		StartGame();
		Run(1);
		EngineHost.ApplicationPause(true); AndroidDevice.Pause();							// play/'s "pause"
		AndroidDevice.Resume(); EngineHost.ApplicationPause(false); EngineHost.Frame();	// "resume"
		Run(0.2f);
		Assert.NotNull(Panels.GetScript<GUI_Pause>(eGUIPanel_OnlyOne.Pause));
		Assert.Equal(0f, Time.timeScale);
		float z = AppInstance.Instance._EnemyManager.GetCharacter_Visible(0).GetPosition().z;
		Run(1);
		Assert.Equal(z, AppInstance.Instance._EnemyManager.GetCharacter_Visible(0).GetPosition().z);
		Assert.StartsWith("tapped", Tap("Button_Play"));
		Assert.Null(Panels.GetScript<GUI_Pause>(eGUIPanel_OnlyOne.Pause));
		Assert.Equal(1f, Time.timeScale);
		Assert.False(GameInfo._IsInGamePause);
		Run(1);
		Assert.NotEqual(z, AppInstance.Instance._EnemyManager.GetCharacter_Visible(0).GetPosition().z);
	}

	// A second results screen finds the round result already popped: it still saves, and offers no share.
	[Fact]
	public void ResultsWithoutARoundResultStillSaveAndHideTheShare()
	{
		Panels.Attach<GUI_GameResult>(eGUIPanel_OnlyOne.GameResult);
		Assert.Empty(EngineHost.Exceptions);
		Assert.Contains("\"ityig\": \"Y\"", File.ReadAllText(EngineHost.PlayerPrefsPath));
		Assert.False(Shown("GameResult(Clone)/Anchor_Center/ShowOff"));
	}

	// Only the endless mode sets up a game mode, a controller and the arena: a scene started in
	// another mode still takes the spin-gauge item and is left for the menu as the replay leaves one.
	[Fact]
	public void ASceneOfAModeWithoutSetup_TakesTheSpinGaugeItem_AndIsLeftCleanly()
	{
		AppInstance.Instance._DataStackManager.Push(new DataStack_ModeInfo { _eGameMode = eGameMode.eGameMode_Max });
		AppInstance.Instance._SceneManager.ChangeScene(eSceneType.eSceneType_InGame, true);
		Run(1);
		ExcelData_EffectDataInfo gauge = ExcelDataManager.Instance.GetExcelData<ExcelData_EffectData_Item>().FindItem(3001);
		AppInstance.Instance._Used_EffectManager.Used_Effect(null, new System.Collections.Generic.List<Character>(), gauge).ActiveEffect(true);
		Assert.Equal(60, GameInfo._CurrSpinPoint);
		AppInstance.Instance._SceneManager.ChangeScene(eSceneType.eSceneType_Init, false);
		Run(1);
		Assert.NotNull(Panels.GetScript<GUI_Menu>(eGUIPanel_OnlyOne.Menu));
		Assert.Empty(EngineHost.Exceptions);
	}
}
