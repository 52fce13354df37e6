/*
 * Boots the game's first scene through EngineHost and checks, via ExcelDataManager, that the
 * loaded tables hold the rows later game code reads and that every resource and sound row names an
 * asset Resources can load. The last three facts feed hand-built flat cell arrays to
 * ExcelData_*.Load(columns, rows, cells) and need no scene. The first three share LoadLogoScene,
 * which steps frames until AppInstance and its _GameData exist. The "Engine" collection keeps
 * xUnit from running this class in parallel with the other classes in that collection, such as
 * WebServerTests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// Job 1 (launch: the tables load in the Logo scene) through ExcelDataManager on the shipped
// files, and the layout rules every ExcelData_*.Load rests on.
[Collection("Engine")]
public class TableTests : GameRunner
{
	public TableTests() : base(false) {}

	/// <summary>
	/// Returns the table instance of type T that ExcelDataManager holds; in these tests it is only
	/// called after LoadLogoScene has run.
	/// </summary>
	static T Table<T>() where T : ExcelData_Base, new()
	{
		return ExcelDataManager.Instance.GetExcelData<T>();
	}

	// The Logo scene loads the index and the 18 tables; Logo.OnExcelDataLoadingComplete then
	// creates the game's services (CreateSingleton), which is what this waits for.
	static void LoadLogoScene()
	{
		EngineHost.LoadFirstScene(GameDefine._StrSceneName[0]);
		// Both AppInstance.Instance and its _GameData must be non-null before the tables are read,
		// and the 300-frame cap turns a hang into a failure with a readable message.
		for (int frame = 0; AppInstance.Instance == null || AppInstance.Instance._GameData == null; ++frame)
		{
			Assert.True(frame < 300, "Logo.OnExcelDataLoadingComplete was never reached");
			EngineHost.Frame();
		}
	}

	[Fact]
	public void LogoSceneLoadsTheShippedTablesWithTheRowsThePlayNeeds()
	{
		LoadLogoScene();

		// The hero and stone rows are looked up by the ids stored in _MyInfo.UserInfo, so the rows
		// checked are the ones the current selection points at.
		ExcelData_HeroDataInfo hero = Table<ExcelData_HeroData>().FindItem(AppInstance.Instance._MyInfo.UserInfo.selectcharid);
		ExcelData_BallDataInfo stone = Table<ExcelData_BallData>().FindItem(AppInstance.Instance._MyInfo.UserInfo.selectstoneid);
		ExcelData_ResourceData res = Table<ExcelData_ResourceData>();
		Assert.True(hero._HP > 0);
		Assert.True(stone._Speed > 0);
		Assert.Equal("Character/Prefabs", res.FindResourceDataInfo(hero._ResourceID)._FilePath);
		Assert.Equal("Trap", res.FindResourceDataInfo(1001013005)._FileName);
		Assert.NotNull(res.FindResourceDataInfo(GameDefine._InGame_Endless_StageMap_ResID));
		Assert.NotNull(Table<ExcelData_HeroParticleData>().FindItem(hero._ID));
		Assert.NotNull(Table<ExcelData_ItemData>().FindItem(70103001));
		// Each endless wave from 1 to 30 is looked up by a two-digit file name; wave 7, for
		// example, becomes "Wave_07".
		for (int wave = 1; wave <= 30; ++wave)
		{
			Assert.NotNull(Table<ExcelData_WaveData>().FindWaveDataInfo_byFileName("LevelDesign/Endless/Wave", string.Format("Wave_{0:00}", wave)));
		}
		// GUI_GameResult reads a row list of each of these types without a null check.
		foreach (eAchievementType type in new[] { eAchievementType.FirstGame, eAchievementType.KPScore, eAchievementType.KPScore_Norelay,
			eAchievementType.TotalScore, eAchievementType.Wave, eAchievementType.Relay, eAchievementType.GameCount })
		{
			Assert.NotNull(Table<ExcelData_Achieve>().FindAchieveInfoList_byType(type));
		}
		// A bad enum cell is only logged by Helper.ConvertStringToEnum, and the row then holds the first member.
		Assert.DoesNotContain(EngineHost.Log, l => l.StartsWith("[exception]"));
	}

	[Fact]
	public void EveryEnemyClassHasAPooledEnemyWithAModelThatCarriesItsClips()
	{
		LoadLogoScene();

		ExcelData_EnemyMemoryPoolData pools = Table<ExcelData_EnemyMemoryPoolData>();
		ExcelData_AnimData anims = Table<ExcelData_AnimData_Enemy>();
		HashSet<eEnemyClassType> classes = new HashSet<eEnemyClassType>();
		// For each pooled enemy, its row must have positive speed and HP. Its model prefab must
		// have a "Damage01" child and at least one SkinnedMeshRenderer, inactive ones included.
		// Its Animation must hold every clip in the enemy animation table.
		for (int i = 0; i < pools.GetNumEnemyMemoryPool(); ++i)
		{
			ExcelData_EnemyDataInfo enemy = Table<ExcelData_EnemyData>().FindItem(pools.GetEnemyMemoryPoolCount_byIndex(i)._EnemyTableID);
			Assert.True(enemy._Speed > 0 && enemy._HP > 0);
			classes.Add(enemy._eEnemyClassType);

			ExcelData_ResourceDataInfo model = Table<ExcelData_ResourceData>().FindResourceDataInfo(enemy._ResourceID);
			// The asset path is the folder, a slash, then the file name, the same form the other
			// resource checks use.
			GameObject prefab = Resources.Load(model._FilePath + "/" + model._FileName) as GameObject;
			Assert.NotNull(Helper.FindChildGameObject(prefab, "Damage01"));
			Assert.NotEmpty(prefab.GetComponentsInChildren<SkinnedMeshRenderer>(true));
			for (int k = 0; k < anims.GetNumAnimInfo(); ++k)
			{
				string clip = anims.GetAnimInfo_byIndex(k)._AnimName;
				// The Animation indexer gives null for a clip it does not hold, and the message
				// names both the model and the clip.
				Assert.True(prefab.GetComponent<Animation>()[clip] != null, model._FileName + " lacks clip " + clip);
			}
		}
		// Each of these five classes must appear at least once among the pooled enemies, not just
		// somewhere in the enemy table.
		foreach (eEnemyClassType type in new[] { eEnemyClassType.Base, eEnemyClassType.Long, eEnemyClassType.Ninja,
			eEnemyClassType.Defence, eEnemyClassType.Goalkeeper })
		{
			Assert.Contains(type, classes);
		}
	}

	[Fact]
	public void EveryFileTheResourceAndSoundRowsNameIsShipped()
	{
		LoadLogoScene();

		ExcelData_ResourceData res = Table<ExcelData_ResourceData>();
		// Plain resource rows only have to load as some object, while particle rows below must
		// load as a GameObject.
		foreach (ExcelData_ResourceDataInfo info in res._DataInfoTable.Values)
		{
			Assert.True(Resources.Load(info._FilePath + "/" + info._FileName) != null, info._FileName);
		}
		foreach (ExcelData_ResourceDataInfo info in res._DataInfoTable_Particle.Values)
		{
			Assert.True(Resources.Load(info._FilePath + "/" + info._FileName) is GameObject, info._FileName);
		}
		// Sound ids 1 through 19 are checked, and the loaded clip's name must equal the row's file
		// name.
		for (uint id = 1; id <= 19; ++id)
		{
			ExcelData_SoundInfo sound = Table<ExcelData_Sound>().FindSoundInfo(id);
			AudioClip clip = Resources.Load<AudioClip>(sound._FolderPath + "/" + sound._FileName);
			Assert.Equal(sound._FileName, clip.name);
		}
		Assert.DoesNotContain(EngineHost.Log, l => l.StartsWith("[error] Resources:"));
	}

	// --- layout rules of the loaders ---

	[Fact]
	public void AnEmptyFirstCellSkipsTheWholeRowAndLaterRowsStayAligned()
	{
		// Load(13, 3, cells) reads three rows of 13 cells from one flat array, so row i starts at
		// cell 13 * i. The second row has an empty first cell and is dropped. The third row still
		// starts at cell 26 and reads as id 8, which shows the skip advances by the full row
		// width.
		ExcelData_EnemyData table = new ExcelData_EnemyData();
		table.Load(13, 3, new[]
		{
			"7", "70", "1", "Base", "0", "0", "0", "20", "1", "75", "1", "No", "0",
			"", "garbage", "x", "y", "z", "", "", "", "", "", "", "", "",
			"8", "80", "1.5", "Goalkeeper", "4001/0", "", "0", "30", "2", "60", "1", "Yes", "5/6",
		});

		Assert.Equal(2, table.GetNumItem());
		ExcelData_EnemyDataInfo last = table.FindItem(8);
		Assert.Equal(eEnemyClassType.Goalkeeper, last._eEnemyClassType);
		Assert.Equal(1.5f, last._Scale);
		// A list cell is split on '/', so "4001/0" gives the two ids 4001 and 0.
		Assert.Equal(new List<uint> { 4001, 0 }, last._AttackSkillIDList);
		Assert.Equal(new List<uint> { 0 }, last._KeepAliveEffect);		// an empty list cell is one 0
		// This enemy column reads "Yes" as true and "No" as false, unlike the ball table's bool
		// column below.
		Assert.True(last._IsColorVariation);
		Assert.Equal(new List<uint> { 5, 6 }, last._ColorVariationList);
		Assert.False(table.FindItem(7)._IsColorVariation);
	}

	[Fact]
	public void BoolCellsAreTrueOrFalseAndOnlyRowsInUseAreKept()
	{
		// A 21-cell ball row whose column 1 is the bool and whose last cell is the grade; the two
		// copies below change only those columns.
		string[] row = { "1", "True", "9", "20", "0", "0", "0", "0", "10", "450", "2001", "0", "0", "0", "0", "0", "0", "", "", "", "A" };
		string[] unused = (string[])row.Clone();
		unused[0] = "2";
		unused[1] = "False";
		string[] yes = (string[])row.Clone();
		yes[1] = "Yes";

		ExcelData_BallData table = new ExcelData_BallData();
		List<string> datas = new List<string>(row);
		datas.AddRange(unused);
		// The copy with "False" in column 1 is not stored, as FindItem(2) returning null shows.
		table.Load(21, 2, datas.ToArray());

		Assert.Equal(eHeroGradeType.A, table.FindItem(1)._Grade);
		Assert.Null(table.FindItem(2));
		// The ball loader throws FormatException for "Yes" in column 1, so only "True" or "False"
		// load there.
		Assert.Throws<FormatException>(() => new ExcelData_BallData().Load(21, 1, yes));
	}

	[Fact]
	public void EffectCellsReadOperatorsEnumsAndInfinity()
	{
		// Loaded through the enemy subclass but held as the base ExcelData_EffectData, whose Load
		// and FindItem are used.
		ExcelData_EffectData table = new ExcelData_EffectData_Enemy();
		table.Load(21, 1, new[] { "4001", "0", "Active", "LinearProjectile_Attack", "Player", "HP", "", "-", "1", "=", "0", "0",
			"Infinity", "0", "800", "1200", "0", "400", "", "FX_Arrow01", "FX_Arrow_Hit01" });

		ExcelData_EffectDataInfo info = table.FindItem(4001);
		Assert.Equal(eGameEffectType.LinearProjectile_Attack, info._eGameEffectType);
		Assert.Equal(eGameEffectApplyType.HP, info._eGameEffectCalcuTargetType);	// an empty target type takes the result type
		Assert.Equal(eGameEffectCalculationType.Minus, info._eGameEffectCalculationType);
		// The "Infinity" cell is stored as a keep time of -1.
		Assert.Equal(-1f, info._KeepTime);
		// With the Minus operator and the row's value 1, inputs 3 and 3 give 2.
		Assert.Equal(2f, Helper.Calculation_Excel_Effect(3f, 3f, info));
	}
}
