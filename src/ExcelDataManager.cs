/*
 * Loads game data tables from asset bundles and keeps one parsed object per table class for
 * lookup. Awake registers each table name with its ExcelData_Base subclass in TypeManager.
 * LoadExcelDatas fetches the Table_Data index, and its handler reads each table's version and
 * requests 18 tables in one batch. When that batch completes, OnComplete_LoadExcelDatas builds
 * each subclass by reflection, fills it from the asset's column count, row count and flat string
 * data, and stores it keyed by its type. GetExcelData reads that dictionary, so callers must wait
 * until loading has finished.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExcelDataManager : MonoBehaviour
{
	/// <summary>
	/// Single instance, set only by CreateInstance and returned by Instance.
	/// </summary>
	private static ExcelDataManager _instance = null;
	/// <summary>
	/// Keyed by the concrete table class and filled once in OnComplete_LoadExcelDatas; GetExcelData
	/// looks up by the same type.
	/// </summary>
	private Dictionary<System.Type, ExcelData_Base> _ExcelData_BaseList = new Dictionary<System.Type, ExcelData_Base>();

	/// <summary>
	/// Registers 18 name-to-type pairs; OnComplete_LoadExcelDatas finds the class to construct by
	/// the same enum name strings, so a table left out here has no type to create.
	/// </summary>
	void Awake()
	{
		// Table Manager Type
		TypeManager.AddTypeObject( eTableType.GameBasic_Data.ToString(), typeof( ExcelData_GameBasicData ) );
		TypeManager.AddTypeObject( eTableType.Resource_Data.ToString(), typeof( ExcelData_ResourceData ) );
		TypeManager.AddTypeObject( eTableType.Stone_Data.ToString(), typeof( ExcelData_BallData ) );
		TypeManager.AddTypeObject( eTableType.Hero_Data.ToString(), typeof( ExcelData_HeroData ) );
		TypeManager.AddTypeObject( eTableType.Enemy_Data.ToString(), typeof( ExcelData_EnemyData ) );
		TypeManager.AddTypeObject( eTableType.Item_Data.ToString(), typeof( ExcelData_ItemData ) );
		TypeManager.AddTypeObject( eTableType.Sound_Data.ToString(), typeof( ExcelData_Sound ) );
		TypeManager.AddTypeObject( eTableType.Wave_Data.ToString(), typeof( ExcelData_WaveData ) );
		TypeManager.AddTypeObject( eTableType.Hero_Particle_Data.ToString(), typeof( ExcelData_HeroParticleData ) );
		TypeManager.AddTypeObject( eTableType.Skill_Stone_Data.ToString(), typeof( ExcelData_EffectData_Stone ) );
		TypeManager.AddTypeObject( eTableType.Skill_Item_Data.ToString(), typeof( ExcelData_EffectData_Item ) );
		TypeManager.AddTypeObject( eTableType.Skill_Hero_Data.ToString(), typeof( ExcelData_EffectData_Hero ) );
		TypeManager.AddTypeObject( eTableType.Skill_Enemy_Data.ToString(), typeof( ExcelData_EffectData_Enemy ) );
		TypeManager.AddTypeObject( eTableType.Enemy_MemoryPool_Data.ToString(), typeof( ExcelData_EnemyMemoryPoolData ) );
		TypeManager.AddTypeObject( eTableType.CharacterAnim_Main.ToString(), typeof( ExcelData_AnimData_Main ) );
		TypeManager.AddTypeObject( eTableType.CharacterAnim_Enemy.ToString(), typeof( ExcelData_AnimData_Enemy ) );
		TypeManager.AddTypeObject( eTableType.CharacterAnim_Trap.ToString(), typeof( ExcelData_AnimData_Trap ) );
		TypeManager.AddTypeObject( eTableType.Achieve.ToString(), typeof( ExcelData_Achieve ) );
	}

	/// <summary>
	/// Begins a load batch, queues the Table_Data asset under Table/Converting, and attaches
	/// OnComplete_LoadExcelTableData so the per-table loads start only after the index is
	/// available.
	/// </summary>
	public void LoadExcelDatas()
	{
		AssetBundleBlock assetBundleBlock;
		if( true != AppInstance.Instance._AssetBundleLoadManager.Begin( out assetBundleBlock, "Ignore" ) )
		{
			AppInstance.Instance._AssetBundleLoadManager.LoadAssetBundleFile( "Table/Converting" , "Table_Data", "asset", -1 );
		}
		
		assetBundleBlock.AddCallback(  OnComplete_LoadExcelTableData );
		AppInstance.Instance._AssetBundleLoadManager.End();
	}

	/// <summary>
	/// Reads the index table, then opens a second batch that requests every data table with the
	/// version the index lists for it.
	/// </summary>
	public void OnComplete_LoadExcelTableData( AssetBundleBlock assetBundleBlock )
	{
		// Detaches this handler before the block variable is reused for the next batch.
		assetBundleBlock.ReleaseCallback( OnComplete_LoadExcelTableData );

		Object obj = assetBundleBlock.FindAsset( "Table/Converting", "Table_Data" );
		ExcelConvertData instance = obj as ExcelConvertData;
		
		ExcelData_TableData excelData_TableData = new ExcelData_TableData();
		int ColumnCount = Helper.ConvertStringToInt( instance._strColumnCount );
		int RowCount = Helper.ConvertStringToInt( instance._strRowCount );
		// Column and row counts arrive as strings in the converted asset and are parsed before the
		// flat data array is handed to Load.
		excelData_TableData.Load( ColumnCount, RowCount, instance._Datas );
		
		AppInstance.Instance._AssetBundleLoadManager.Begin( out assetBundleBlock, "Ignore" );
		assetBundleBlock.AddCallback( OnComplete_LoadExcelDatas );
		// One request per index from 0 to 17, each cast to eTableType and named by its ToString().
		for( int i=0; i<18; ++i )
		{
			RequestAssetBundle( excelData_TableData, ((eTableType)i).ToString() ) ;
		}
		AppInstance.Instance._AssetBundleLoadManager.End();
	}

	/// <summary>
	/// Looks up the table's entry in the index by file name and requests the bundle with that
	/// entry's _Version.
	/// </summary>
	private void RequestAssetBundle( ExcelData_TableData excelData_TableData, string FileName )
	{
		ExcelData_TableDataInfo excelData_TableDataInfo = excelData_TableData.FindTableDataInfo( FileName );
		
		AppInstance.Instance._AssetBundleLoadManager.LoadAssetBundleFile( "Table/Converting", FileName, "asset", excelData_TableDataInfo._Version );	
	}

	/// <summary>
	/// Runs when the requested table bundles have loaded; for each of the 18 indexes it pairs the
	/// loaded asset with the type registered under the same name.
	/// </summary>
	public void OnComplete_LoadExcelDatas( AssetBundleBlock assetBundleBlock )
	{
		assetBundleBlock.ReleaseCallback( OnComplete_LoadExcelDatas );

		for( int i=0; i<18; ++i )
		{
			eTableType tableType = (eTableType)i;
			ExcelConvertData instance = (ExcelConvertData)assetBundleBlock.FindAsset( "Table/Converting", tableType.ToString() );

			TypeObject typeObject = TypeManager.FindTypeObject( tableType.ToString() );
			System.Reflection.BindingFlags bindingFlags = System.Reflection.BindingFlags.CreateInstance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance;
			// The CreateInstance binding calls the type's public parameterless constructor, so
			// each registered table class needs one.
			ExcelData_Base excelData_Base = (ExcelData_Base)typeObject._type.InvokeMember( typeObject._type.ToString(), bindingFlags, null, null, null);

			int ColumnCount = Helper.ConvertStringToInt( instance._strColumnCount );
			int RowCount = Helper.ConvertStringToInt( instance._strRowCount );
			excelData_Base.Load( ColumnCount, RowCount, instance._Datas );
			// Dictionary.Add throws if the type is already present, so this handler can fill the
			// dictionary only once per manager.
			_ExcelData_BaseList.Add( typeObject._type, excelData_Base);
		}

		// The logo scene is told that loading has finished only when the current scene is the
		// title.
		if( DataType.LoadingType.TITLE == AppInstance.Instance._SceneManager._eCurrSceneType )
		{
			AppInstance.Instance._SceneManager.GetScene_Logo().OnExcelDataLoadingComplete();
		}
	}

	/// <summary>
	/// Returns the table loaded for T; the indexer throws KeyNotFoundException if called before
	/// OnComplete_LoadExcelDatas has stored it.
	/// </summary>
	public T GetExcelData<T>() where T : ExcelData_Base, new()
	{
		System.Type type = typeof( T );
		return _ExcelData_BaseList[type] as T;
	}

	/// <summary>
	/// Creates the manager once. AddComponent runs Awake at once, so the type registrations exist
	/// before LoadExcelDatas starts. DontDestroyOnLoad keeps the loaded tables across scene
	/// changes.
	/// </summary>
	public static void CreateInstance()
	{
		if( null == _instance )
		{
			_instance = new GameObject("ExcelDataManager").AddComponent< ExcelDataManager >();
			DontDestroyOnLoad( _instance );
			_instance.LoadExcelDatas();
		}
	}
	
	public static ExcelDataManager Instance
	{
		get { return _instance; }
	}
}
