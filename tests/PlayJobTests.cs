using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// Jobs 9-14 (PLAN.md "Scope"): a game started with the menu's Play button and played with touches
// as play/ feeds them, on the shipped tables, prefabs and wave files. Every enemy class in the
// waves: LevelTests.EveryShippedWaveBuildsFromItsPatternsWithPooledEnemiesAndGrows and
// TableTests.EveryEnemyClassHasAPooledEnemyWithAModelThatCarriesItsClips.
[Collection("Engine")]
public class PlayJobTests : GameRunner
{
	static InGame Scene { get { return AppInstance.Instance._SceneManager.GetScene_InGame(); } }
	static InGameController_Normal Controller { get { return Scene.GetInGameController() as InGameController_Normal; } }
	static BallObject Ball { get { return Controller.GetBallObject(); } }
	static Character_Player Hero { get { return AppInstance.Instance._CharacterManager.GetCharacter_Player(); } }

	// Menu -> Play -> loading -> start sequence, until the first wave is built.
	static void StartGame()
	{
		Tap("Button_Play");
		RunUntil(() => Panels.GetScript<GUI_InGame_StartHelp>(eGUIPanel_OnlyOne.InGame_StartHelp) != null, 10, "the game did not start");
	}

	static void Touch(TouchPhase phase, float x, float y) { EngineHost.Touch(phase, new Vector2(x, y)); EngineHost.Frame(); }

	// Press, drag and release (screen pixels, origin bottom-left).
	static void Swipe(float x0, float x1, float y)
	{
		Touch(TouchPhase.Began, x0, y);
		Touch(TouchPhase.Moved, x1, y);
		Touch(TouchPhase.Ended, x1, y);
	}

	// Where a touch meets the floor.
	static Vector3 Floor(float x, float y)
	{
		RaycastHit hit;
		Assert.True(Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(x, y, 0f)), out hit, 100000f, 1 << LayerMask.NameToLayer("LandScape")));
		return hit.point;
	}

	// What the HUD shows on that widget, e.g. "number 3".
	static string Shown(string name)
	{
		return Helper.FindChildGameObject(GameObject.Find("UI Root(Clone)"), name).GetComponent<UIWidget>().Describe();
	}

	static List<Character_Enemy> Living()
	{
		List<Character_Enemy> list = new List<Character_Enemy>();
		EnemyManager enemies = AppInstance.Instance._EnemyManager;
		for (int i = 0; i < enemies.GetNumCharacter_Visible(); ++i)
		{
			Character_Enemy e = enemies.GetCharacter_Visible(i);
			if (e.GetAction_Pattern().GetActionPatternType() != eActionPatternType.eActionPattern_Die) list.Add(e);
		}
		return list;
	}

	// The ball, in play, comes at the enemy from the hero's side and hits it (damage 10 + 10) on the next frame.
	static void HitWithBall(Character_Enemy enemy)
	{
		Ball.SetPosition(enemy.GetPosition() + new Vector3(0f, 0f, 30f));
		Ball.SetDirection(new Vector3(0f, 0f, -1f));
		EngineHost.Frame();
	}

	[Fact]
	public void Job09_PlayLoadsTheArena_TheGateRises_StartMessageThenWaveOne()
	{
		Tap("Button_Play");
		EngineHost.Frame();
		Assert.Equal("InGame", Application.loadedLevelName);
		Assert.NotNull(Panels.GetScript<GUI_Loading>(eGUIPanel_OnlyOne.Loading));	// kept across the scene change
		Assert.Null(Panels.GetScript<GUI_Menu>(eGUIPanel_OnlyOne.Menu));
		RunUntil(() => Panels.GetScript<GUI_InGame_Start>(eGUIPanel_OnlyOne.InGame_Start) != null, 10, "no start message");
		Assert.Null(Panels.GetScript<GUI_Loading>(eGUIPanel_OnlyOne.Loading));
		Assert.NotNull(Hero.GetCharacterGameObject());
		Assert.Equal(BallObject.eBallState.eBallState_Ready, Ball.GetBallState());
		Assert.Empty(Living());

		RunUntil(() => Panels.GetScript<GUI_InGame_StartHelp>(eGUIPanel_OnlyOne.InGame_StartHelp) != null, 10, "the first wave did not start");
		Assert.Equal(-300f + 130f, GameObject.Find("Lance").transform.position.y, 1);
		Assert.True(Logged("[audio] play InGame_StartMessage") && Logged("[audio] play (loop) BGM_InGame"));
		Assert.Equal("number 1", Shown("Wave_Cnt"));
		Run(1f);
		Assert.Equal(3, Living().Count);				// Wave_01: three Base enemies jump in
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void Job10_PressDragRelease_AimsHalfTheFloorDragInDegrees_AndLaunches()
	{
		StartGame();
		Touch(TouchPhase.Began, 360f, 300f);
		Touch(TouchPhase.Moved, 400f, 300f);
		Assert.NotNull(GameObject.Find("ArrowDirection"));		// the dotted arrow shows while aiming
		Assert.Equal(BallObject.eBallState.eBallState_Ready, Ball.GetBallState());
		Touch(TouchPhase.Ended, 400f, 300f);

		Assert.Equal(BallObject.eBallState.eBallState_Playing, Ball.GetBallState());
		float yaw = 0.5f * (Floor(400f, 300f).x - Floor(360f, 300f).x);
		Vector3 expected = Quaternion.AngleAxis(yaw, Vector3.up) * new Vector3(0f, 0f, -1f);
		Assert.Equal(expected.x, Ball.GetDirection().x, 3);
		Assert.Equal(expected.z, Ball.GetDirection().z, 3);
		Assert.Null(GameObject.Find("ArrowDirection"));
		Assert.Null(Panels.GetScript<GUI_InGame_StartHelp>(eGUIPanel_OnlyOne.InGame_StartHelp));
		float z = Ball.GetPosition().z;
		Run(0.5f);
		Assert.True(Ball.GetPosition().z < z - 250f);			// 600 units a second toward the enemies
	}

	[Fact]
	public void Job11_DragSteersTheHero_BallBouncesOffWallEnemyAndHero_LostBallRespawns()
	{
		StartGame();
		Swipe(360f, 360f, 300f);
		Run(1f);
		Character_Enemy enemy = Living().Find(e => e.GetPosition().x > 100f);
		enemy.SetCurrHP(40);
		HitWithBall(enemy);						// survives the hit: the ball comes back
		Assert.Equal(20, enemy.CurrHP);
		Assert.Equal(1f, Ball.GetDirection().z);

		float x0 = Hero.GetPosition().x;
		Swipe(360f, 400f, 450f);						// the hero follows the drag along the floor, in x only
		Assert.Equal(x0 + Floor(400f, 450f).x - Floor(360f, 450f).x, Hero.GetPosition().x, 1);
		Assert.Equal(1750f, Hero.GetPosition().z, 1);

		Ball.SetPosition(new Vector3(150f, 0f, 1300f));			// toward the right wall (x 200)
		Ball.SetDirection(new Vector3(1f, 0f, -1f).normalized);
		RunUntil(() => Ball.GetDirection().x < 0f, 1, "no bounce off the wall");
		Assert.True(Ball.GetDirection().z < 0f);			// only x is mirrored
		Assert.True(Logged("[audio] play Wall_Hit"));

		Vector3 hero = Hero.GetPosition();
		Ball.SetPosition(hero + new Vector3(10f, 0f, -200f));		// coming back at the hero
		Ball.SetDirection(new Vector3(0f, 0f, 1f));
		RunUntil(() => Ball.GetDirection().z < 0f, 1, "no return hit");
		Assert.True(Logged("[audio] play Stone_Hit"));

		Ball.SetPosition(hero + new Vector3(-150f, 0f, -100f));		// past the hero's side
		Ball.SetDirection(new Vector3(0f, 0f, 1f));
		RunUntil(() => Ball.GetBallState() == BallObject.eBallState.eBallState_Respawn, 2, "a lost ball did not respawn");
		RunUntil(() => Ball.GetBallState() == BallObject.eBallState.eBallState_Playing, 3, "the respawned ball did not land");
		Assert.True(Ball.GetDirection().z < 0f);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void Job12_BallKillsScoreOne_ClearingTheFieldAddsTheStrikeBonus_WaveCounterFollows()
	{
		StartGame();
		Swipe(360f, 360f, 300f);
		Run(1f);
		List<Character_Enemy> wave = Living();
		Assert.Equal(3, wave.Count);
		for (int i = 0; i < wave.Count; ++i)
		{
			HitWithBall(wave[i]);
			Assert.Equal(eActionPatternType.eActionPattern_Die, wave[i].GetAction_Pattern().GetActionPatternType());
			Assert.Equal(-1f, Ball.GetDirection().z);		// it goes on through an enemy it kills
			if (i < 2) Assert.Equal("number " + (i + 1), Shown("Number_Kill"));
		}
		Assert.Equal("number 103", Shown("Number_Kill"));		// 3 kills + strike 100 x 1
		Assert.Equal("number 100", Shown("Number_Strike"));
		Assert.Equal("number 1", Shown("strikeCnt"));
		Assert.True(Logged("[audio] play Strike"));

		RunUntil(() => GameInfo._CurrWave == 2, 10, "wave 2 did not come");
		Run(0.2f);
		Assert.Equal("number 2", Shown("Wave_Cnt"));
		Assert.NotEmpty(Living());
	}

	[Fact]
	public void Job13_HitsFillTheSpinGauge_Multiplier2SpeedsAndGrowsTheBall_ALostBallEndsIt()
	{
		StartGame();
		Swipe(360f, 360f, 300f);
		Run(1f);
		HitWithBall(Living()[0]);
		Assert.Equal(40, GameInfo._CurrSpinPoint);			// hero 30 + his skill 10, per hit
		Assert.Equal("number 1", Shown("Number_Spin_Multiple"));
		Assert.Equal("sprite Gauge_Spin fill 0.17", Shown("Gauge_Spin"));	// 40 of 240

		GameInfo._CurrSpinPoint = 200;
		HitWithBall(Living()[0]);					// 240: x2
		Assert.Equal(2, GameInfo._SpinMultiplyScore);
		Assert.Equal("number 2", Shown("Number_Spin_Multiple"));
		Assert.Equal(600f * (1f + 0.07f * 2), Ball.StoneSpeed, 2);
		Assert.Equal(15f * 1.15f, Ball.Radius, 2);
		Assert.NotNull(GameObject.Find("FX_Ball_Cri01"));		// the spinning ball's glow

		Vector3 hero = Hero.GetPosition();
		Ball.SetPosition(hero + new Vector3(-150f, 0f, -100f));
		Ball.SetDirection(new Vector3(0f, 0f, 1f));
		RunUntil(() => GameInfo._SpinMultiplyScore == 1, 1, "a lost ball kept the spin");
		Assert.Equal(0, GameInfo._CurrSpinPoint);
		Assert.Equal(600f, Ball.StoneSpeed, 2);
		Assert.Null(GameObject.Find("FX_Ball_Cri01"));
		Assert.Equal("sprite Gauge_Spin fill 0.00", Shown("Gauge_Spin"));
	}

	[Fact]
	public void Job14_GoldCarriersDeathTurnsTheFieldToGold_ThatSlidesToTheHeroAndFillsTheGauge()
	{
		StartGame();
		Assert.Equal(30f, Hero.SpinPoint);
		Swipe(360f, 360f, 300f);
		Assert.Equal(40f, Hero.SpinPoint);				// hero skill 1001 runs while the ball is in play
		Run(1f);
		List<Character_Enemy> wave = Living();
		Character_Enemy inLane = wave.Find(e => Mathf.Abs(e.GetPosition().x - Hero.GetPosition().x) < 10f);
		Assert.NotNull(inLane);

		// What Ene06 (1002006001) does when it dies: dead skill 4003, Enemy_Change_Gold.
		ExcelData_EnemyDataInfo carrier = ExcelDataManager.Instance.GetExcelData<ExcelData_EnemyData>().FindItem(1002006001);
		wave[0].GetEnemyGroup().ActiveDeadSkill(wave[0], carrier);
		Run(0.1f);
		Assert.Empty(Living());
		Assert.Equal(3, AppInstance.Instance._Drop_ItemManager.GetNumDropItem());
		Assert.NotNull(GameObject.Find("FX_Gold01"));

		int spin = GameInfo._CurrSpinPoint;
		RunUntil(() => Logged("[audio] play Item_Get"), 5, "the gold did not reach the hero");
		Assert.Equal(spin + 60, GameInfo._CurrSpinPoint);		// item 70103001: effect 3001, spin gauge +60
		Run(4f);
		Assert.Equal(0, AppInstance.Instance._Drop_ItemManager.GetNumDropItem());	// the others slid past
		Assert.Empty(EngineHost.Exceptions);
	}

	// gaps.md S4: the continue's meteors send some Base and Long enemies (up to 5-9) against the
	// screen's glass instead of flying off; they slide down it and go.
	[Fact]
	public void Meteors_ThrowTheMarkedBaseEnemiesAgainstTheGlass_ThenTheyGo()
	{
		StartGame();
		Run(1f);
		List<Character_Enemy> wave = Living();
		AppInstance.Instance._EnemyManager.OnMeteo_Entire();
		Run(1.5f);
		foreach (Character_Enemy e in wave)
		{
			Assert.Equal("anim DieGlass01", e.GetCharacterGameObject().GetComponent<Animation>().Describe());
			Assert.True(e.GetPosition().z < 400f);			// in front of the camera (z -10)
		}
		Run(3f);
		foreach (Character_Enemy e in wave)					// gone (or back from the pool, alive)
			Assert.True(!e.IsVisible() || e.GetAction_Pattern().GetActionPatternType() != eActionPatternType.eActionPattern_Die);
	}

	// Issue 22 finds: effects, aim and the ranged enemy.

	static bool Running(GameEvent e)
	{
		object list = typeof(GameEventManager).GetField("_GameEventList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AppInstance.Instance._GameEventManager);
		return ((List<GameEvent>)list).Contains(e);
	}

	// An effect row that takes 1 HP off its target.
	static ExcelData_EffectDataInfo Row(eGameEffectTarget target, string particle)
	{
		return new ExcelData_EffectDataInfo { _eGameEffectTarget = target, _eGameEffectCalculationType = eGameEffectCalculationType.Minus,
			_EffectValue = 1f, _AttackRange = 30f, _KeepTime = 1f, _ProjectileSpeed = 1500f, _ProjectileParticle = particle };
	}

	[Fact]
	public void ADyingArcherIgnoresAnAttack_AndGoes()
	{
		StartGame();
		Run(1f);
		Character_Enemy archer = Scene.GetCharacterMemoryPoolGroup().GetInActiveGameObject_Enemy(1002002001);
		archer.Initialize(Living()[0].GetWaveEnemyInfo(), 0f, 0f, 0f);
		AppInstance.Instance._EnemyManager.OnComplete_CreateEnemy(new List<Character> { archer });
		Run(1f);
		archer.SetCurrHP_Projecttile(0);
		((Action_Pattern_Enemy)archer.GetAction_Pattern()).OnAnimPlay_Attack();
		Assert.Equal(eActionPatternType.eActionPattern_Die, archer.GetAction_Pattern().GetActionPatternType());
		Run(3f);
		Assert.False(archer.IsVisible());
	}

	[Fact]
	public void AnEventEffectTurnsWithItsCharacter()
	{
		StartGame();
		Run(1f);
		Character_Enemy enemy = Living()[0];
		enemy.SetRotation(Quaternion.Euler(0f, 90f, 0f));
		EventInfoPack pack = new GameObject("pack").AddComponent<EventInfoPack>();
		pack._EventInfo = new EventInfo("Effect", 0f, "FX_Defence01", "Root", Vector3.zero, new Vector3(90f, 0f, 0f), false);
		enemy.GetCharacterGameObject().GetComponent<AnimEventHandler>().OnDone_Event(pack);
		Assert.Equal(-1f, (GameObject.Find("FX_Defence01").transform.rotation * Vector3.forward).y, 3);	// pitched down in its own frame
	}

	[Fact]
	public void TheAimArrowBouncesOffOneSideWall_OnToTheOther()
	{
		StartGame();
		Touch(TouchPhase.Began, 360f, 400f);
		Touch(TouchPhase.Moved, 420f, 400f);
		float x = 0f;
		foreach (Transform dot in GameObject.Find("ArrowDirection").transform)
			if (dot.gameObject.activeSelf) x = dot.position.x;
		Assert.True(x > 150f, "the bounce ends at x " + x);		// the right wall is at x 200
	}

	[Fact]
	public void ArcShotsWithNoFlightParticle_LandAndEnd_TheAreaAtTheLandingPoint()
	{
		StartGame();
		Run(1f);
		Character_Enemy shooter = Living().Find(e => Mathf.Abs(e.GetPosition().x - Hero.GetPosition().x) < 10f);
		GameEvent arch = new GameEvent_GameEffect_Projectile_Arch_Attack(shooter, Row(eGameEffectTarget.Player, ""), true);
		GameEvent range = new GameEvent_GameEffect_Projectile_Arch_Range_Attack(shooter, Row(eGameEffectTarget.Player, ""), true);
		AppInstance.Instance._GameEventManager.AddGameEvent(arch);
		AppInstance.Instance._GameEventManager.AddGameEvent(range);
		int hp = Hero.CurrHP;
		Run(1f);
		Assert.False(Running(arch));
		Assert.Equal(hp - 1, Hero.CurrHP);				// the area hit the hero once
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void ArrowBarrageEndsOnArrival_AMissileAtADyingTargetFliesOnAndEnds()
	{
		StartGame();
		Run(1f);
		GameEvent arrows = new GameEvent_GameEffect_Projectile_ArrowEntireLinear_Attack(Hero, Row(eGameEffectTarget.Enemy, ""));
		Character_Enemy target = Living()[0];
		GameEvent missile = new GameEvent_GameEffect_Projectile_GuidedMissile_Attack(Hero, target, Row(eGameEffectTarget.Enemy, "FX_Arrow01"), true);
		AppInstance.Instance._GameEventManager.AddGameEvent(arrows);
		AppInstance.Instance._GameEventManager.AddGameEvent(missile);
		EngineHost.Frame();
		target.SetCurrHP_Projecttile(0);
		Run(3f);
		Assert.False(Running(arrows));
		Assert.False(Running(missile));
	}
}
