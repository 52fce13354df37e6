/*
 * Loads a wave description and the pattern files it names, then merges every pattern into one
 * ordered list of enemy cells whose row index counts across all patterns. The calls run in order:
 * CreateWave, then OnDone_WaveInfo, then OnDone_WavePatternInfo, then CreateEnemyPattern, which
 * tells GameMode that the wave is built. Rows are then released to GameMode either as a block of
 * _EnemyPopupLineCount rows or one row at a time. Cells larger than one square are held back on
 * their own timers, which Update advances, and they are spawned from OnDone_SeveralBlockAppear.
 * After the last row, the wave counter is increased and GameMode is notified.
 */
using UnityEngine;
using System.Collections.Generic;

public class WaveComposition
{
	/// <summary>
	/// A multi-cell enemy waiting for its delay timer before being spawned.
	/// </summary>
	public class SeveralBlockCreateEnemy
	{
		public WaveEnemyInfo			_WaveEnemyInfo;
		public Transformer_Scalar		_Timer	= new Transformer_Scalar(0f);
	}

	private GameMode					_GameMode;
	private ExcelData_WaveDataInfo		_WaveDataInfo;
	/// <summary>
	/// Total row count across all loaded patterns; each pattern's rows are offset by the value this
	/// had before the pattern was added.
	/// </summary>
	private int							_MaxOrder			= 0;
	/// <summary>
	/// Next global row to release; it is compared with _MaxOrder to detect the end of the wave.
	/// </summary>
	private int							_CurrOrder			= 0;
	private float						_NextAppearInterval	= 0f;

	private WaveInfo					_CurrWaveInfo		= null;
	private List<WaveEnemyInfo>			_WaveEnemyInfoList	= new List<WaveEnemyInfo>();
	private Transformer_Scalar			_Timer_Appear		= new Transformer_Scalar(0f);

	private List< SeveralBlockCreateEnemy > _SeveralBlockAppear = new List<SeveralBlockCreateEnemy>();
	/// <summary>
	/// Entries that finished their timer, queued here and removed at the next Update so
	/// _SeveralBlockAppear is not changed while Update iterates it.
	/// </summary>
	private List< SeveralBlockCreateEnemy > _RemoveSeveralBlockAppear = new List<SeveralBlockCreateEnemy>();

	private bool						_IsGameOver			= false;
	private int							_EntireEnemyCount	= 0;

	public WaveComposition( GameMode gameMode )
	{
		_GameMode = gameMode;
	}

	public void		CreateWave( ExcelData_WaveDataInfo WaveDataInfo )
	{
		_WaveDataInfo = WaveDataInfo;
		AppInstance.Instance._AssetBundleLoadManager.LoadAssetBundleFile_ForOneFile( _WaveDataInfo._FilePath, _WaveDataInfo._FileName, "bytes", WaveDataInfo._Version, new AssetBundleBlock.LOAD_DELEGATE( OnDone_WaveInfo ), "Ignore" );
	}

	private void	UpdateRemove()
	{
		// The break after Remove is needed, because continuing to enumerate a List after changing
		// it throws.
		foreach( SeveralBlockCreateEnemy item in _RemoveSeveralBlockAppear )
		{
			foreach( SeveralBlockCreateEnemy item2 in _SeveralBlockAppear )
			{
				if( item == item2 )
				{
					_SeveralBlockAppear.Remove( item2 );
					break;
				}
			}
		}
		_RemoveSeveralBlockAppear.Clear();
	}

	public void		Update()
	{
		UpdateRemove();
		// The appearance timer runs at the enemy game speed; the multi-cell timers use the
		// per-character enemy speed.
		_Timer_Appear.Update( Time.deltaTime * GameInfo._GameProcessSpeed_Enemy );

		foreach( SeveralBlockCreateEnemy item in _SeveralBlockAppear )
		{
			item._Timer.Update( Time.deltaTime * Helper.GetCharacterGameProcessSpeed( eCharacterType.eCharacter_Enemy ) );
		}
	}

	public void		OnDone_WaveInfo( AssetBundleBlock assetBundleBlock )
	{
		assetBundleBlock.ReleaseCallback( new AssetBundleBlock.LOAD_DELEGATE( OnDone_WaveInfo ) );

		// If the wave text is not found, nothing further loads and the wave is never built.
		TextAsset resTextAsset = assetBundleBlock.FindAsset( _WaveDataInfo._FilePath, _WaveDataInfo._FileName ) as TextAsset;
		if( resTextAsset != null )
		{
			_CurrWaveInfo = new WaveInfo();
			_CurrWaveInfo.LoadFile( resTextAsset );

			int numWavePatternAttribute = _CurrWaveInfo.GetNumWavePatternAttribute();

			AssetBundleBlock block;
			// All pattern files are queued in one block, so OnDone_WavePatternInfo receives them
			// together.
			AppInstance.Instance._AssetBundleLoadManager.Begin( out block, "Ignore" );
			block.AddCallback( new AssetBundleBlock.LOAD_DELEGATE( OnDone_WavePatternInfo ) );

			for( int i = 0; i < numWavePatternAttribute; i++ )
			{
				WavePatternAttribute wavePatternAttribute = _CurrWaveInfo.GetWavePatternAttribute_byIndex( i );
				// Pattern files are taken from the WavePattern folder next to the wave's folder,
				// e.g. "LevelDesign/A/Wave" becomes "A", giving "LevelDesign/A/WavePattern".
				// Replace removes every match, not just the first.
				string filePath = _WaveDataInfo._FilePath.Replace( "LevelDesign/", string.Empty );
				filePath = filePath.Replace( "/Wave", string.Empty );
				string str = "LevelDesign/" + filePath + "/WavePattern";
				string strWavePatternFileName = wavePatternAttribute._WavePatternFileName;

				ExcelData_WaveDataInfo WavePatternDataInfo = ExcelDataManager.Instance.GetExcelData<ExcelData_WaveData>().FindWaveDataInfo_byFileName( str, strWavePatternFileName );
				// A pattern with no data row is not queued; its asset is then not found in the
				// block, and a null TextAsset is passed to LoadFile.
				if( WavePatternDataInfo != null )
				{
					AppInstance.Instance._AssetBundleLoadManager.LoadAssetBundleFile( WavePatternDataInfo._FilePath, strWavePatternFileName, "bytes", WavePatternDataInfo._Version );
				}
			}

			AppInstance.Instance._AssetBundleLoadManager.End();
		}
	}

	public void	OnDone_WavePatternInfo( AssetBundleBlock assetBundleBlock )
	{
		if( _CurrWaveInfo != null )
		{
			int numWavePatternAttribute = _CurrWaveInfo.GetNumWavePatternAttribute();
			for( int i = 0; i < numWavePatternAttribute; i++ )
			{
				WavePatternAttribute wavePatternAttribute = _CurrWaveInfo.GetWavePatternAttribute_byIndex( i );
				// Asset File Path.
				string filePath = _WaveDataInfo._FilePath.Replace( "LevelDesign/", string.Empty );
				filePath = filePath.Replace( "/Wave", string.Empty );
				string str = "LevelDesign/" + filePath + "/WavePattern";
				string strWavePatternFileName = wavePatternAttribute._WavePatternFileName;

				TextAsset resTextAsset = assetBundleBlock.FindAsset( str, wavePatternAttribute._WavePatternFileName ) as TextAsset;
				WavePatternInfo wavePatternInfo = new WavePatternInfo();
				wavePatternInfo.LoadFile( resTextAsset );

				// Each attribute gets a link to its parsed pattern, and the pattern gets one back
				// to the attribute.
				wavePatternAttribute._WavePatternInfo = wavePatternInfo;

				wavePatternInfo.SetWavePatternAttribute( wavePatternAttribute );
			}
			CreateEnemyPattern();
		}
	}

	/// <summary>
	/// Row offsets stack the patterns: with row counts 3 and 4, the first uses rows 0 to 2 and the
	/// second rows 3 to 6, and _MaxOrder ends at 7. The first pattern's interval becomes the
	/// starting appearance interval.
	/// </summary>
	private void CreateEnemyPattern()
	{
		List<WavePatternInfo> listWPI = new List<WavePatternInfo>();
		int numWavePatternAttribute = _CurrWaveInfo.GetNumWavePatternAttribute();
		for( int i = 0; i < numWavePatternAttribute; i++ )
		{
			WavePatternAttribute wavePatternAttribute = _CurrWaveInfo.GetWavePatternAttribute_byIndex( i );
			listWPI.Add( wavePatternAttribute._WavePatternInfo );
		}

		for( int i = 0; i < numWavePatternAttribute; i++ )
		{
			WavePatternAttribute wavePatternAttribute = _CurrWaveInfo.GetWavePatternAttribute_byIndex( i );
			if( i == 0 )
			{
				_NextAppearInterval = wavePatternAttribute._AppearInterval;
			}
	
			wavePatternAttribute._WavePatternInfo = listWPI[ i ];

			// Create WaveEnemyGroup.
			int numWaveEnemyGroup = wavePatternAttribute._WavePatternInfo.GetNumWaveEnemyGroupInfo();
			for( int jj = 0; jj < numWaveEnemyGroup; jj++ )
			{
				WaveEnemyGroup waveEnemyGroup = wavePatternAttribute._WavePatternInfo.GetWaveEnemyGroupInfo_byIndex( jj );
				EnemyGroup enemyGroup = new EnemyGroup( wavePatternAttribute );

				int numWaveEnemy = waveEnemyGroup.GetNumWaveEnemyInfo();
				for( int kk = 0; kk < numWaveEnemy; kk++ )
				{
					WaveEnemyInfo waveEnemyInfo = waveEnemyGroup.GetWaveEnemyInfo_byIndex( kk );
					
					// Cells outside the pattern grid are dropped and are neither counted nor
					// listed.
					if( waveEnemyInfo._Index_Y >= wavePatternAttribute._WavePatternInfo.GetSize_Y() || waveEnemyInfo._Index_X >= wavePatternAttribute._WavePatternInfo.GetSize_X() )
					{
						continue;
					}
					
					// The row index is changed in place on the shared info, so building the same
					// pattern objects twice would offset them twice.
					waveEnemyInfo._Index_Y += _MaxOrder;

					waveEnemyInfo._EnemyGroup = enemyGroup;
					_WaveEnemyInfoList.Add( waveEnemyInfo );
					_EntireEnemyCount++;
				}

				_GameMode.AddEnemyGroup( enemyGroup );
			}

			// Cells outside any group each get a group of their own; they are checked only against
			// the row count.
			WaveEnemyGroup NoneEnemyGroup = wavePatternAttribute._WavePatternInfo.GetNoneWaveEnemyGroup();
			int numNoneGroupWaveEnemy = NoneEnemyGroup.GetNumWaveEnemyInfo();
			for( int kk = 0; kk < numNoneGroupWaveEnemy; kk++ )
			{
				WaveEnemyInfo waveEnemyInfo = NoneEnemyGroup.GetWaveEnemyInfo_byIndex( kk );
				if( waveEnemyInfo._Index_Y >= wavePatternAttribute._WavePatternInfo.GetSize_Y() )
				{
					continue;
				}

				waveEnemyInfo._Index_Y += _MaxOrder;

				EnemyGroup enemyGroup = new EnemyGroup( wavePatternAttribute );
				waveEnemyInfo._EnemyGroup = enemyGroup;
				_WaveEnemyInfoList.Add( waveEnemyInfo );
				_EntireEnemyCount++;
				_GameMode.AddEnemyGroup( enemyGroup );
			}

			_MaxOrder += wavePatternAttribute._WavePatternInfo.GetSize_Y();
		}
		_GameMode.WaveCreateComplete();
	}

	public void		CreateNextObject()
	{
		// Only endless mode spawns from here, and nothing happens once the game is over.
		if( GameInfo._IsGameOver )
			return;

		InGame inGame = AppInstance.Instance._SceneManager.GetScene_InGame();
		if( inGame != null )
		{
			GameMode gameMode = inGame.GetGameMode();
			eGameMode eMode = gameMode.GetGameMode();
			if( eMode == eGameMode.eGameMode_Endless )
			{
				NextBlock_Appear();
			}
		}
	}

	/// <summary>
	/// Releases _EnemyPopupLineCount rows per call. For example, with a count of 2 and _MaxOrder 7,
	/// calls start at rows 0, 2, 4 and 6, and the next call ends the wave.
	/// </summary>
	public void NextBlock_Appear()
	{
		if( _MaxOrder > _CurrOrder )
		{
			WaveEnemyInfo waveEnemyInfo = CreateObject_NextBlock();
			_CurrOrder += GameDefine._EnemyPopupLineCount;
		}
		else
		{
			GameInfo._CurrWave++;
			_GameMode.OnWaveObjectAppearEntireComplete();
		}
	}

	/// <summary>
	/// Releases a single row. When that row has single-cell enemies, the next interval comes from
	/// their pattern; otherwise the appearance timer is restarted. The row counter advances either
	/// way, so empty rows are skipped.
	/// </summary>
	public void OnDone_OneLine_Appear( TransformerEvent eventValue )
	{
		if( _MaxOrder > _CurrOrder )
		{
			WaveEnemyInfo waveEnemyInfo = CreateObject_OneLine();
			if( waveEnemyInfo != null )
			{
				_NextAppearInterval = waveEnemyInfo._EnemyGroup.GetWavePatternAttribute()._AppearInterval;
			}
			else
			{
				_Timer_Appear.OnStop();
				_Timer_Appear.OnPlay();
			}
			_CurrOrder++;
		}
		else
		{
			GameInfo._CurrWave++;
			_GameMode.OnWaveObjectAppearEntireComplete();
		}
	}

	/// <summary>
	/// Gathers cells whose row lies in [_CurrOrder, _CurrOrder + _EnemyPopupLineCount). Single-cell
	/// enemies go to GameMode together, even when the list is empty. Larger ones get a timer that
	/// fires after (Size_Y - 1) times half their pattern interval; Size_Y 3 with interval 1.0 waits
	/// 1.0, and a cell only one row tall fires at 0.
	/// </summary>
	private WaveEnemyInfo	CreateObject_NextBlock()
	{
		List<WaveEnemyInfo> tempList = new List<WaveEnemyInfo>();
		foreach( WaveEnemyInfo waveEnemyInfo in _WaveEnemyInfoList )
		{
			bool Compare = false;
			for( int i = 0; i < GameDefine._EnemyPopupLineCount; i++ )
			{
				if( waveEnemyInfo._Index_Y == _CurrOrder + i )
				{
					Compare = true;
				}
			}

			if( Compare )
			{
				WavePatternAttribute wavePatternAttribute = waveEnemyInfo._EnemyGroup.GetWavePatternAttribute();
				if( waveEnemyInfo._Size_X == 1 && waveEnemyInfo._Size_Y == 1 )
				{
					tempList.Add( waveEnemyInfo );
				}
				else
				{
					float AppearIntervak = wavePatternAttribute._AppearInterval * 0.5f;
					float LastTimeValue = ( waveEnemyInfo._Size_Y - 1 ) * AppearIntervak;

					Transformer_Scalar Timer_Appear = new Transformer_Scalar(0f);

					SeveralBlockCreateEnemy SeveralBlockCreateEnemy = new SeveralBlockCreateEnemy();
					SeveralBlockCreateEnemy._WaveEnemyInfo = waveEnemyInfo;
					SeveralBlockCreateEnemy._Timer = Timer_Appear;

					_SeveralBlockAppear.Add( SeveralBlockCreateEnemy );

					TransformerEvent_Scalar newTE = null;
					newTE = new TransformerEvent_Scalar( LastTimeValue, 0f, SeveralBlockCreateEnemy );
					Timer_Appear.AddEvent( newTE );
					Timer_Appear.SetCallback( null, OnDone_SeveralBlockAppear );
					Timer_Appear.OnPlay();
				}
			}
		}
		_GameMode.CreateObject_NextBlock( tempList, _CurrOrder );

		if( tempList.Count > 0 )
		{
			return tempList[ 0 ];
		}
		return null;
	}

	/// <summary>
	/// Same as the block version for one row, except that GameMode is called only when at least one
	/// single-cell enemy is found.
	/// </summary>
	private WaveEnemyInfo	CreateObject_OneLine()
	{
		List<WaveEnemyInfo> tempList = new List<WaveEnemyInfo>();
		foreach( WaveEnemyInfo waveEnemyInfo in _WaveEnemyInfoList )
		{
			if( waveEnemyInfo._Index_Y == _CurrOrder )
			{
				WavePatternAttribute wavePatternAttribute = waveEnemyInfo._EnemyGroup.GetWavePatternAttribute();
				if( waveEnemyInfo._Size_X == 1 && waveEnemyInfo._Size_Y == 1 )
				{
					tempList.Add( waveEnemyInfo );
				}
				else
				{
					float AppearIntervak = wavePatternAttribute._AppearInterval * 0.5f;
					float LastTimeValue = ( waveEnemyInfo._Size_Y - 1 ) * AppearIntervak;

					Transformer_Scalar Timer_Appear = new Transformer_Scalar(0f);

					SeveralBlockCreateEnemy SeveralBlockCreateEnemy = new SeveralBlockCreateEnemy();
					SeveralBlockCreateEnemy._WaveEnemyInfo = waveEnemyInfo;
					SeveralBlockCreateEnemy._Timer = Timer_Appear;

					_SeveralBlockAppear.Add( SeveralBlockCreateEnemy );

					TransformerEvent_Scalar newTE = null;
					newTE = new TransformerEvent_Scalar( LastTimeValue, 0f, SeveralBlockCreateEnemy );
					Timer_Appear.AddEvent( newTE );
					Timer_Appear.SetCallback( null, OnDone_SeveralBlockAppear );
					Timer_Appear.OnPlay();
				}
			}
		}
		
		if( tempList.Count > 0 )
		{
			_GameMode.CreateObject_OneLine( tempList );
			return tempList[ 0 ];
		}
		return null;
	}

	/// <summary>
	/// Spawns the held enemy whose timer event fired and queues the entry for removal at the next
	/// Update.
	/// </summary>
	public void	OnDone_SeveralBlockAppear( TransformerEvent eventValue )
	{
		SeveralBlockCreateEnemy scbce	= eventValue._object as SeveralBlockCreateEnemy;
		if( scbce != null )
		{
			_GameMode.CreateObject_SeveralBlock( scbce._WaveEnemyInfo );
			_RemoveSeveralBlockAppear.Add( scbce );
		}
	}


	/// <summary>
	/// Only the appearance timer is stopped; pending multi-cell timers keep advancing in Update.
	/// </summary>
	public void OnGameOver()
	{
		_Timer_Appear.OnStop();
	}

	/// <summary>
	/// Counts every cell accepted in CreateEnemyPattern, including those in groups of their own.
	/// </summary>
	public int	GetEntireEnemyCount()
	{
		return _EntireEnemyCount;
	}
}
