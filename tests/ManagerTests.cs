/*
 * Tests the game event manager, the effect manager, Helper and a character's clip timing without
 * loading any scene. Each test starts from a reset engine and an AppInstance that holds a new
 * GameEventManager and a new Used_EffectManager, which AppInstance then ticks on every EngineHost
 * frame. Frames come at 30 per second, so 0.1 s of game time is 3 frames. The effect tables are
 * loaded straight from string arrays in the 21-column layout.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;

// Issue 11: the game event manager's deferred removal, and the table-driven effects' lookup,
// keep time and events, ticked by AppInstance on the engine's frames; a character's clip timing.
[Collection("Engine")]
public class ManagerTests
{
	public ManagerTests()
	{
		EngineHost.Reset();
		AppInstance.CreateInstance();
		AppInstance.Instance._GameEventManager = new GameEventManager();
		AppInstance.Instance._Used_EffectManager = new Used_EffectManager();
	}

	class CountingEvent : GameEvent
	{
		public int Updates, Destroys;
		readonly bool _EndsItself;

		/// <summary>
		/// When EndsItself is true, Update calls OnDone twice in the same update, so the test can
		/// check that a double end still destroys the event only once.
		/// </summary>
		public CountingEvent(eGameEventType eType, bool EndsItself) { _eGameEventType = eType; _EndsItself = EndsItself; }
		public override void Update() { Updates++; if (_EndsItself) { OnDone(); OnDone(); } }
		public override void OnDestroy() { Destroys++; }
	}

	[Fact]
	public void EventEndingInItsOwnUpdate_IsDestroyedOnce_AndRemovalByTypeSparesTheNewOne()
	{
		GameEventManager manager = AppInstance.Instance._GameEventManager;
		CountingEvent ending = new CountingEvent(eGameEventType.eGameEvent_None, true);
		CountingEvent shaking = new CountingEvent(eGameEventType.eGameEvent_CameraShaking, false);
		manager.AddGameEvent(ending);
		manager.AddGameEvent(shaking);

		// ending reports its end during its first update, so it gets one update and one destroy,
		// while shaking runs in all 3 frames.
		EngineHost.RunSeconds(0.1f);		// 3 frames
		Assert.Equal(1, ending.Updates);
		Assert.Equal(1, ending.Destroys);
		Assert.Equal(3, shaking.Updates);

		// InGameController_Normal's hit: the running shake goes, a new one starts at once.
		manager.RemoveGameEvent(eGameEventType.eGameEvent_CameraShaking);
		CountingEvent next = new CountingEvent(eGameEventType.eGameEvent_CameraShaking, false);
		manager.AddGameEvent(next);
		EngineHost.Frame();
		Assert.Equal(3, shaking.Updates);
		Assert.Equal(1, shaking.Destroys);
		Assert.Equal(1, next.Updates);
		Assert.Equal(0, next.Destroys);
	}

	[Fact]
	public void EffectRows_AreFoundAfterTheirDelay_UntilTheirKeepTimeEnds_InfinityStays()
	{
		// Two item rows read by the first-commit table loader (21 columns).
		ExcelData_EffectData_Item table = new ExcelData_EffectData_Item();
		// Row 1 is an active NoDamage effect on the Player that appears after 0.5 s and is kept
		// for 1 s; row 2 is a passive Target_Penetration effect on Stone kept for "Infinity".
		table.Load(21, 2, new string[] {
			"1", "0", "Active", "NoDamage", "Player", "", "", "", "0", "", "0", "0", "1", "0.5", "0", "0", "0", "0", "", "", "",
			"2", "0", "Passive", "Target_Penetration", "Stone", "", "", "", "0", "", "0", "0", "Infinity", "0", "0", "0", "0", "0", "", "", "" });
		Used_EffectManager manager = AppInstance.Instance._Used_EffectManager;
		Character player = new Character();		// eCharacter_Player
		List<Character> targets = new List<Character>();
		targets.Add(player);

		// As Object_Drop_Item does on pick-up.
		manager.Used_Effect(player, targets, table.FindItem(1)).ActiveEffect(true);
		manager.Used_Effect(player, targets, table.FindItem(2)).ActiveEffect(true);
		// Table ID 3 is not in the table, so FindItem gives nothing and Used_Effect returns null.
		Assert.Null(manager.Used_Effect(player, targets, table.FindItem(3)));

		Assert.Null(NoDamage(manager));			// 0.5 s appear delay
		// The passive row needs no appear delay and can be found at once.
		Assert.Same(table.FindItem(2), manager.IsEffectActive(eCharacterType.eCharacter_Player, eGameEffectType.Target_Penetration, eGameEffectTarget.Stone, eGameEffectApplyType.None));

		EngineHost.RunSeconds(0.6f);
		Assert.Same(table.FindItem(1), NoDamage(manager));
		Assert.Same(table.FindItem(1), manager.IsEffectActive(player, eGameEffectType.NoDamage, eGameEffectTarget.Player, eGameEffectApplyType.None));
		// A lookup matches only when the character type, target and apply type all equal the
		// row's, so changing any one of them finds nothing.
		Assert.Null(manager.IsEffectActive(eCharacterType.eCharacter_Enemy, eGameEffectType.NoDamage, eGameEffectTarget.Player, eGameEffectApplyType.None));
		Assert.Null(manager.IsEffectActive(eCharacterType.eCharacter_Player, eGameEffectType.NoDamage, eGameEffectTarget.Stone, eGameEffectApplyType.None));
		Assert.Null(manager.IsEffectActive(eCharacterType.eCharacter_Player, eGameEffectType.NoDamage, eGameEffectTarget.Player, eGameEffectApplyType.HP));

		EngineHost.RunSeconds(0.7f);			// 1.3 s: kept 1 s from its appearance at 0.5 s
		Assert.NotNull(NoDamage(manager));
		EngineHost.RunSeconds(0.3f);			// 1.6 s
		// Worked numbers: the effect appears at 0.5 s and lasts 1 s, so it still holds at 1.3 s
		// and is gone by 1.6 s.
		Assert.Null(NoDamage(manager));

		EngineHost.RunSeconds(5f);
		Assert.NotNull(manager.IsEffectActive(eCharacterType.eCharacter_Player, eGameEffectType.Target_Penetration, eGameEffectTarget.Stone, eGameEffectApplyType.None));
	}

	static ExcelData_EffectDataInfo NoDamage(Used_EffectManager manager)
	{
		return manager.IsEffectActive(eCharacterType.eCharacter_Player, eGameEffectType.NoDamage, eGameEffectTarget.Player, eGameEffectApplyType.None);
	}

	// Helper: a 90 degree turn about z, and a plane showing the upper right quarter of its texture.
	[Fact]
	public void HelperTurnsAMatrixIntoItsRotationAndMapsTheTextureRect()
	{
		// m01 = -1 and m10 = 1 is a 90 degree turn about z, whose quaternion has z equal to sin 45
		// degrees, about 0.7071; the check uses 4 decimal places.
		Quaternion q = Helper.MatrixToQuaternion(new Matrix4x4 { m01 = -1f, m10 = 1f, m22 = 1f, m33 = 1f });
		Assert.Equal(Quaternion.Euler(0f, 0f, 90f).z, q.z, 4);
		Vector2[] uv = Helper.CreatePlane(new Rect(0.5f, 0.5f, 0.5f, 0.5f)).GetComponent<MeshFilter>().mesh.uv;
		// The rect (0.5, 0.5, 0.5, 0.5) spans u and v from 0.5 to 1, and the vertices run
		// top-left, top-right, bottom-left, bottom-right.
		Assert.Equal(new[] { 0.5f, 1f, 1f, 1f, 0.5f, 0.5f, 1f, 0.5f }, new[] { uv[0].x, uv[0].y, uv[1].x, uv[1].y, uv[2].x, uv[2].y, uv[3].x, uv[3].y });
	}

	// Helper: the tables' dot-formatted numbers read the same on a device whose decimal mark is a comma.
	[Fact]
	public void HelperReadsTableNumbersWithADotUnderACommaLocale()
	{
		CultureInfo saved = CultureInfo.CurrentCulture;
		CultureInfo comma = (CultureInfo)saved.Clone();
		// With the comma as the decimal mark and the dot as the group mark, a parse that followed
		// the current culture would not read "1.5" as 1.5.
		comma.NumberFormat.NumberDecimalSeparator = ",";
		comma.NumberFormat.NumberGroupSeparator = ".";
		CultureInfo.CurrentCulture = comma;
		try
		{
			Assert.Equal(1.5f, Helper.ConvertStringToFloat("1.5"));
			Assert.Equal(1.5f, Helper.ConvertStringToVector2("1.5,2").x);
		}
		finally { CultureInfo.CurrentCulture = saved; }
	}

	// One shipped-layout row (21 columns) of the hero's effect table.
	static ExcelData_EffectDataInfo Row(string type, string applyType, string value)
	{
		ExcelData_EffectData_Hero table = new ExcelData_EffectData_Hero();
		// The row's type and apply type come from the caller and the value is added with "+"; its
		// keep time of "Infinity" keeps it active for the whole test.
		table.Load(21, 1, new string[] { "9", "0", "Active", type, "Player", applyType, "", "+", value, "=", "0", "0", "Infinity", "0", "0", "0", "0", "0", "", "", "" });
		return table.FindItem(9);
	}

	[Fact]
	public void SpinTimeEffect_AddsItsIncreaseToTheHerosSpinTime()
	{
		AppInstance app = AppInstance.Instance;
		// The scene type is set before the tables are created, and the player is built from a test
		// account with its character, event and material managers in place.
		app._SceneManager._eCurrSceneType = eSceneType.eSceneType_Init;
		ExcelDataManager.CreateInstance();
		app._MyInfo = new MyInfo();
		app._MyInfo.TestAccountInfo();
		app._CharacterManager = new CharacterManager();
		app._EventInfoManager = new EventInfoManager();
		app._MaterialResourceManager = new MaterialResourceManager();
		app._CharacterManager.CreateCharacter_Player();
		Character_Player hero = app._CharacterManager.GetCharacter_Player();
		Assert.Equal(5f, hero.SpinTime);			// Hero_Data

		app._Used_EffectManager.Used_Effect(hero, new List<Character>(), Row("Value_Change", "SpinTime", "2")).ActiveEffect(true);
		// Worked number: Hero_Data gives a spin time of 5, and the +2 Value_Change row makes it 7.
		Assert.Equal(7f, hero.SpinTime);
	}

	[Fact]
	public void GuidedMissileWithItsTargetGone_DoesNotRegisterTheEarlierMissileAgain()
	{
		List<Character> targets = new List<Character>();
		targets.Add(new Character());
		Used_Effect missile = AppInstance.Instance._Used_EffectManager.Used_Effect(new Character(), targets, Row("GuidedMissile_Attack", "HP", "1"));
		missile.SetImmediateExecute(true);
		// Immediate execute makes the first activation, with one target, add its event at once;
		// the second activation runs after the targets list has been emptied.
		missile.ActiveEffect(true);
		targets.Clear();
		missile.ActiveEffect(true);
		// The private _GameEventList is read by reflection to count the registered events; exactly
		// one means the second activation added nothing.
		System.Collections.IList events = (System.Collections.IList)typeof(GameEventManager)
			.GetField("_GameEventList", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
			.GetValue(AppInstance.Instance._GameEventManager);
		Assert.Single(events);
	}

	[Fact]
	public void OneShotClipPlayedAtAnAnimSpeed_CompletesWhenTheClipDoes()
	{
		Character hero = new Character();
		hero.SetCharacterGameObject((GameObject)Object.Instantiate(Resources.Load("Character/Prefabs/Hero01")), false, "Hero01");
		string done = null;
		hero.SetCallback_AnimComplete((c, name) => done = name);
		hero.SetAnimSpeed(2f);					// as Action_Pattern_Enemy plays a faster jump
		// Start01 is 1.5 s long, so at speed 2 it lasts 0.75 s, and the speed is set back to 1
		// right after it starts.
		hero.AnimPlay("Start01", false);			// 1.5 s long, at speed 2
		hero.SetAnimSpeed(1f);
		// 25 frames at 30 per second is about 0.83 s, which is past 0.75 s but well short of 1.5
		// s, so the completion comes only if the speed given when the clip started stays in
		// effect.
		for (int frame = 0; frame < 25; ++frame) { EngineHost.Frame(); hero.Update(); }
		Assert.Equal("Start01", done);
	}
}
