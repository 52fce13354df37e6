/*
 * Checks the wave, wave-pattern and animation-event loaders by driving the game's own classes
 * without opening the menu. WaveRecorder takes the place of a game mode, so WaveComposition's
 * callbacks are counted and stored instead of spawning enemies, and each test pulls blocks by
 * calling NextBlock_Appear itself. Some tests read the shipped files under the saved resources
 * root. Others write small files into the temporary folder and point EngineHost.ResourcesRoot at
 * it. Dispose puts that root back and resets the static wave number and AnimEventHandler's
 * loaded-model list, so the next test in the collection starts from the same state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// Job 12 (waves of every enemy class) through WaveComposition on the shipped wave files, and the
// rules of the wave, pattern and animation-event files through WaveComposition and AnimEventHandler.
[Collection("Engine")]
public class LevelTests : GameRunner
{
	/// <summary>
	/// Read when the test object is built, before any test moves ResourcesRoot, so the shipped-file
	/// tests can still find the real files and Dispose can restore the root.
	/// </summary>
	readonly string _SavedRoot = EngineHost.ResourcesRoot;

	/// <summary>
	/// Passing false skips StartToMenu, so no scene is loaded and each test sets up only the
	/// managers it uses.
	/// </summary>
	public LevelTests() : base(false) {}

	public override void Dispose()
	{
		// This runs before base.Dispose deletes _Dir, so the root never points at a deleted folder
		// while later tests in the collection load resources.
		EngineHost.ResourcesRoot = _SavedRoot;
		// GameInfo._CurrWave and the loaded-model list are static, so they would otherwise leak
		// into whichever test runs next.
		GameInfo._CurrWave = 1;
		AnimEventHandler.ClearLoadModelList();
		base.Dispose();
	}

	// A game mode that records what WaveComposition hands it instead of spawning enemies.
	class WaveRecorder : GameMode
	{
		/// <summary>
		/// Complete counts WaveCreateComplete calls and AllAppeared counts
		/// OnWaveObjectAppearEntireComplete calls; each test expects exactly one of each.
		/// </summary>
		public int Complete, AllAppeared;
		/// <summary>
		/// One entry per CreateObject_NextBlock call, in the order the blocks arrive; an entry can
		/// be an empty list.
		/// </summary>
		public List<List<WaveEnemyInfo>> Blocks = new List<List<WaveEnemyInfo>>();

		public WaveComposition Load(string path, string name)
		{
			// Only the path and file name are filled in; CreateWave reads the wave file and sets
			// the inherited _WaveComposition that is returned.
			CreateWave(new ExcelData_WaveDataInfo { _FilePath = path, _FileName = name });
			return _WaveComposition;
		}
		public override void WaveCreateComplete() { Complete++; }
		/// <summary>
		/// The start index is ignored; only the handed list is recorded.
		/// </summary>
		public override void CreateObject_NextBlock(List<WaveEnemyInfo> list, int start) { Blocks.Add(list); }
		public override void OnWaveObjectAppearEntireComplete() { AllAppeared++; }
	}

	/// <summary>
	/// A character that carries only its game object and model file name, which is enough for
	/// AnimEventHandler to find that model's events without the character manager.
	/// </summary>
	class ModelCharacter : Character
	{
		public ModelCharacter(GameObject go, string model) { _CharacterGameObject = go; _ModelFileName = model; }
	}

	// The tables load outside the Logo scene, so only the tables are needed.
	static void LoadTables()
	{
		AppInstance.CreateInstance();
		// The scene type is set before ExcelDataManager.CreateInstance runs, and the data stack
		// and enemy managers are replaced with new ones for each test.
		AppInstance.Instance._SceneManager._eCurrSceneType = eSceneType.eSceneType_InGame;
		AppInstance.Instance._DataStackManager = new DataStackManager();
		AppInstance.Instance._EnemyManager = new EnemyManager();
		ExcelDataManager.CreateInstance();
	}

	void Write(string relative, string text)
	{
		// Paths mirror the resource layout, so once ResourcesRoot is _Dir, Resources.Load finds
		// these files under the same names as the shipped ones; an existing file is overwritten.
		string path = Path.Combine(_Dir, relative);
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllText(path, text);
	}

	static List<WaveEnemyInfo> All(WavePatternInfo p)
	{
		List<WaveEnemyInfo> list = new List<WaveEnemyInfo>();
		// Index -1 stands for the ungrouped enemies (GetNoneWaveEnemyGroup), and 0 and up for the
		// numbered groups, so each enemy the pattern kept is listed once.
		for (int g = -1; g < p.GetNumWaveEnemyGroupInfo(); ++g)
		{
			WaveEnemyGroup group = g < 0 ? p.GetNoneWaveEnemyGroup() : p.GetWaveEnemyGroupInfo_byIndex(g);
			for (int i = 0; i < group.GetNumWaveEnemyInfo(); ++i) list.Add(group.GetWaveEnemyInfo_byIndex(i));
		}
		return list;
	}

	[Fact]
	public void EveryShippedWaveBuildsFromItsPatternsWithPooledEnemiesAndGrows()
	{
		LoadTables();
		ExcelData_EnemyData enemies = ExcelDataManager.Instance.GetExcelData<ExcelData_EnemyData>();
		ExcelData_EnemyMemoryPoolData pools = ExcelDataManager.Instance.GetExcelData<ExcelData_EnemyMemoryPoolData>();
		HashSet<uint> pooled = new HashSet<uint>();
		// Enemy table IDs that have a memory pool; every enemy in a shipped wave must be one of
		// these.
		for (int i = 0; i < pools.GetNumEnemyMemoryPool(); ++i) pooled.Add(pools.GetEnemyMemoryPoolCount_byIndex(i)._EnemyTableID);

		HashSet<eEnemyClassType> classes = new HashSet<eEnemyClassType>();
		int firstCount = 0, lastCount = 0, prevSpeed = -1;
		// Loads Wave_01 to Wave_30 from the shipped Endless folder, one fresh recorder per wave,
		// so each wave reports its own completion.
		for (int wave = 1; wave <= 30; ++wave)
		{
			WaveRecorder mode = new WaveRecorder();
			WaveComposition composition = mode.Load("LevelDesign/Endless/Wave", string.Format("Wave_{0:00}", wave));
			Assert.Equal(1, mode.Complete);
			if (wave == 1) firstCount = composition.GetEntireEnemyCount();
			lastCount = composition.GetEntireEnemyCount();

			while (mode.AllAppeared == 0) composition.NextBlock_Appear();
			// Blocks were pulled until the composition reported that every enemy had appeared, so
			// every enemy of the wave is checked here.
			foreach (List<WaveEnemyInfo> block in mode.Blocks)
			{
				foreach (WaveEnemyInfo info in block)
				{
					Assert.Contains(info._EnemyID, pooled);
					classes.Add(enemies.FindItem(info._EnemyID)._eEnemyClassType);
					int speed = (int)info._EnemyGroup.GetWavePatternAttribute()._MoveSpeed;
					// prevSpeed is -1 for wave 1, so any speed passes there; afterwards each enemy
					// must be at least as fast as the previous wave's reference speed.
					Assert.True(speed >= prevSpeed, "wave " + wave + " is slower");
				}
			}
			// The reference speed for the next wave is the speed of the first enemy in this wave's
			// first non-empty block, cast to int like the speeds it is compared with.
			prevSpeed = (int)mode.Blocks.Find(block => block.Count > 0)[0]._EnemyGroup.GetWavePatternAttribute()._MoveSpeed;
		}
		// Every shipped line must parse: no exception is raised and no "skipped" line is logged.
		Assert.True(lastCount > 10 * firstCount, "wave 30 is not much fuller than wave 1");
		Assert.Equal(5, classes.Count);
		Assert.Empty(EngineHost.Exceptions);
		Assert.DoesNotContain(EngineHost.Log, line => line.Contains("skipped"));
	}

	[Fact]
	public void EveryShippedAnimEventSitsOnAClipOfItsModelWithinTheClipLength()
	{
		AppInstance.CreateInstance();
		AppInstance.Instance._EventInfoManager = new EventInfoManager();
		foreach (string file in Directory.GetFiles(Path.Combine(_SavedRoot, "AnimEvent")))
		{
			// A file named Model.prefab.txt loads as the text asset "AnimEvent/Model.prefab", so
			// the model name is the file name without ".prefab.txt".
			string model = Path.GetFileName(file).Replace(".prefab.txt", "");
			AppInstance.Instance._EventInfoManager.LoadFile(model, Resources.Load("AnimEvent/" + model + ".prefab") as TextAsset);
			int found = 0;
			foreach (AnimationState clip in ((GameObject)Resources.Load("Character/Prefabs/" + model)).GetComponent<Animation>())
			{
				EventGroupInfo group = AppInstance.Instance._EventInfoManager.FindEventGroupInfo(model, clip.name);
				// A clip without events has no group, so the null check lets the loop skip it;
				// found counts the events over all of the model's clips.
				for (int i = 0; group != null && i < group.GetNumEventInfo(); ++i, ++found)
				{
					Assert.True(group.GetEventInfo_byIndex(i).GetEventTime() < clip.length, model + " " + clip.name);
				}
			}
			// Counting found against the file's lines that start with "Event" shows that every
			// event line sits under a clip the model really has, and that none was dropped.
			Assert.Equal(Array.FindAll(File.ReadAllLines(file), line => line.StartsWith("Event")).Length, found);
		}
		Assert.NotNull(AppInstance.Instance._EventInfoManager.FindEventGroupInfo("Trap", "Open01"));
		Assert.DoesNotContain(EngineHost.Log, line => line.Contains("skipped"));
	}

	[Fact]
	public void WaveCompositionStacksPatternRowsGroupsEnemiesAndDropsWhatTheFormatRejects()
	{
		// The other shipped tables are copied into the temporary folder so LoadTables still finds
		// them after the root moves there; Wave_Data.json is then replaced by a table that names
		// one test wave and its two patterns.
		foreach (string file in Directory.GetFiles(Path.Combine(_SavedRoot, "Table/Converting")))
		{
			Write("Table/Converting/" + Path.GetFileName(file), File.ReadAllText(file));
		}
		Write("Table/Converting/Wave_Data.json", "{\"type\":\"ExcelConvertData\",\"_strColumnCount\":\"3\",\"_strRowCount\":\"3\",\"_Datas\":["
			+ "\"LevelDesign/Test/Wave\",\"Wave_T\",\"1\",\"LevelDesign/Test/WavePattern\",\"PatA\",\"1\",\"LevelDesign/Test/WavePattern\",\"PatB\",\"1\"]}");
		// Of these lines, the comment and the blank line are ignored, "not a line" and the row
		// with an extra field are the 2 logged skips, and the space-separated PatB row is kept
		// with its padding.
		Write("LevelDesign/Test/Wave/Wave_T.txt",
			"# test wave\n\nPatA\t2.5\t10\t1\t5\nnot a line\nPatB 1 0 0 0 extra\r\n  PatB   1.5  -5  2  20  \n");
		Write("LevelDesign/Test/WavePattern/PatA.txt",
			"Size\t4\t3\n" +
			"Enemy\t1002001001\t0\t0\t1\t1\t7\n" +		// group 7, row 0
			"Enemy\t1002002001\t3\t0\t1\t1\t7\n" +		// group 7, row 0
			"Enemy\t1002003001\t1\t2\t1\t1\t-1\n" +		// alone, row 2
			"Enemy\t1002007001\t2\t1\t2\t2\t3\n" +		// group 3, 2x2: held back
			"Enemy\t1002001001\t4\t0\t1\t1\t3\n" +		// column 4 outside the 4 lanes
			"Enemy\t1002001001\t0\t3\t1\t1\t-1\n" +		// row 3 outside the 3 rows
			"Enemy\tx\t0\t0\t1\t1\t-1\n" +				// malformed id
			"Enemy\t1002001001\t0\t0\t0\t1\t-1\n" +		// size 0
			"Size\t0\t2\n");								// malformed size
		// PatB's Size line comes after its enemies and still sets 5 lanes and 3 rows, and spaces
		// work as separators here too.
		Write("LevelDesign/Test/WavePattern/PatB.txt",
			"Enemy 1002005001 1 0 1 1 -1\nEnemy 1002001001 2 1 1 1 -1\nEnemy 1002001001 2 2 1 1 -1\nSize 5 3\n");
		EngineHost.ResourcesRoot = _Dir;
		LoadTables();

		WaveRecorder mode = new WaveRecorder();
		WaveComposition composition = mode.Load("LevelDesign/Test/Wave", "Wave_T");
		Assert.Equal(1, mode.Complete);
		// PatA contributes 4 to the total and PatB 3, although only 6 enemies arrive in blocks: 5
		// in the first and 1 in the second.
		Assert.Equal(4 + 3, composition.GetEntireEnemyCount());

		// Patterns stack by rows: PatA's 3 rows take rows 0 to 2 and PatB's 3 rows take rows 3 to
		// 5, and each call hands out 5 rows.
		composition.NextBlock_Appear();	// rows 0..4: PatA rows 0..2, PatB rows 0..1 as 3..4
		composition.NextBlock_Appear();	// rows 5..9: PatB row 2 as 5
		// The third call hands out no block and reports that all enemies have appeared.
		composition.NextBlock_Appear();
		Assert.Equal(1, mode.AllAppeared);
		Assert.Equal(2, mode.Blocks.Count);
		List<WaveEnemyInfo> first = mode.Blocks[0];
		Assert.Equal(new uint[] { 1002001001, 1002002001, 1002003001, 1002005001, 1002001001 }, first.ConvertAll(e => e._EnemyID).ToArray());
		// PatB's enemies on its rows 0, 1 and 2 come out as rows 3, 4 and 5 once they are offset
		// past PatA's 3 rows.
		Assert.Equal(new[] { 0, 0, 2, 3, 4 }, first.ConvertAll(e => e._Index_Y).ToArray());
		Assert.Equal(5, Assert.Single(mode.Blocks[1])._Index_Y);

		WavePatternAttribute a = first[0]._EnemyGroup.GetWavePatternAttribute();
		WavePatternAttribute b = first[3]._EnemyGroup.GetWavePatternAttribute();
		Assert.Equal(new[] { 2.5f, 10f, 1f, 5f }, new[] { a._AppearInterval, a._MoveSpeed, a._AttackValue, a._StaminaValue });
		Assert.Equal(new[] { 1.5f, -5f, 2f, 20f }, new[] { b._AppearInterval, b._MoveSpeed, b._AttackValue, b._StaminaValue });
		Assert.Equal("PatB", b._WavePatternFileName);
		Assert.Same(b, first[3]._WaveEnemyGroup.GetWavePatternInfo().GetWavePatternAttribute());
		Assert.Equal(5, b._WavePatternInfo.GetSize_X());

		// Group 7 is one group; the lone enemy gets a group of its own.
		Assert.Same(first[0]._EnemyGroup, first[1]._EnemyGroup);
		Assert.Same(first[0]._WaveEnemyGroup, first[1]._WaveEnemyGroup);
		Assert.NotSame(first[0]._EnemyGroup, first[2]._EnemyGroup);
		WavePatternInfo patA = a._WavePatternInfo;
		Assert.Equal(2, patA.GetNumWaveEnemyGroupInfo());
		Assert.Same(first[2]._WaveEnemyGroup, patA.GetNoneWaveEnemyGroup());
		// Group 3 has index 1 after group 7, so numbered groups are kept in the order they first
		// appear in the file, not sorted by their numbers.
		WaveEnemyInfo big = patA.GetWaveEnemyGroupInfo_byIndex(1).GetWaveEnemyInfo_byIndex(0);
		Assert.Equal(new[] { 2, 1, 2, 2 }, new[] { big._Index_X, big._Index_Y, big._Size_X, big._Size_Y });
		// The 6 enemies are the 2 in group 7, the lone enemy, the two in group 3 and the row-3
		// enemy; the 3 logged skips are the bad id, the size of 0 and the Size line with 0 lanes.
		Assert.Equal(6, All(patA).Count);

		Assert.Equal(2, EngineHost.Log.FindAll(line => line.Contains("Wave_T line") && line.Contains("skipped")).Count);
		Assert.Equal(3, EngineHost.Log.FindAll(line => line.Contains("PatA line") && line.Contains("skipped")).Count);
	}

	[Fact]
	public void AnimEventHandlerFiresTheEventsOfItsModelAndClipAtTheirTimes()
	{
		// Under Attack01 only the 0.5 s event is valid: the line with the time "soon" and the
		// space-separated line are each logged and dropped, and Run01 gets its own 0.1 s event.
		Write("AnimEvent/TestModel.prefab.txt",
			"# events\nClip\tAttack01\nEvent\tAttack\t0.5\t-\tBip001 R Hand\t0,20,0\t0,0,0\tNo\n" +
			"Event\tAttack\tsoon\t-\tRoot\t0,0,0\t0,0,0\tNo\n" +		// bad time: left out
			"Event\tAttack 0.1 - Root 0,0,0 0,0,0 No\n" +				// spaces, not tabs: left out
			"Clip\tRun01\nEvent\tAttack\t0.1\t-\tRoot\t0,0,0\t0,0,0\tNo\n");
		// OtherModel also has an Attack01 event at 0.1 s; if events were looked up by clip name
		// only, it would fire before 0.4 s and fail the first check.
		Write("AnimEvent/OtherModel.prefab.txt", "Clip\tAttack01\nEvent\tAttack\t0.1\t-\tRoot\t0,0,0\t0,0,0\tNo\n");
		Write("Test/TestModel.json", "{\"type\":\"GameObject\",\"name\":\"TestModel\",\"components\":[{\"type\":\"Animation\","
			+ "\"clips\":[{\"name\":\"Idle01\",\"length\":1.0},{\"name\":\"Attack01\",\"length\":1.0},{\"name\":\"Run01\",\"length\":0.8}],\"clip\":\"Idle01\"}]}");
		EngineHost.ResourcesRoot = _Dir;
		AppInstance.CreateInstance();
		AppInstance.Instance._EventInfoManager = new EventInfoManager();
		foreach (string model in new[] { "TestModel", "OtherModel" })
		{
			AppInstance.Instance._EventInfoManager.LoadFile(model, Resources.Load("AnimEvent/" + model + ".prefab") as TextAsset);
		}
		Assert.Equal(2, EngineHost.Log.FindAll(line => line.Contains("EventInfoManager TestModel line")).Count);
		Assert.Equal("Bip001 R Hand", AppInstance.Instance._EventInfoManager.FindEventGroupInfo("TestModel", "Attack01").GetEventInfo_byIndex(0).GetBoneName());

		GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Test/TestModel"));
		// The static loaded-model list is emptied before the handler is attached.
		AnimEventHandler.ClearLoadModelList();
		go.AddComponent<AnimEventHandler>().SetCharacter(new ModelCharacter(go, "TestModel"), new Action_Pattern());
		go.GetComponent<Animation>().Play("Attack01");

		// At 0.4 s no event has fired, which rules out both 0.1 s events; by 0.7 s only the 0.5 s
		// event has fired, and exactly once.
		EngineHost.RunSeconds(0.4f);
		Assert.DoesNotContain(EngineHost.Log, line => line.Contains("OnDone_Event : Attack"));
		EngineHost.RunSeconds(0.3f);
		Assert.Single(EngineHost.Log.FindAll(line => line.Contains("OnDone_Event : Attack")));
		Assert.Empty(EngineHost.Exceptions);
	}
}
