using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One wave pattern file: a grid of cells, Size_X columns (lanes) by Size_Y rows, and the enemies
/// placed on it, sorted into enemy groups.
///
/// The file is a TextAsset (Resources/LevelDesign/<Stage>/WavePattern/<Name>.txt, named by a wave
/// file). Plain text, one record a line:
///
///   # a comment                     blank lines and lines starting with '#' are skipped
///   Size   <X> <Y>
///   Enemy  <EnemyID> <Index_X> <Index_Y> <Size_X> <Size_Y> <GroupID>
///
/// Fields are separated by tabs or spaces.
/// - Size    : the grid, X >= 1 lanes by Y >= 1 rows (without it the grid is 0 by 0). The lanes
///   share the arena's width: column 0 is the lane at the arena's +x side, column X-1 at its -x
///   side. Rows appear in order (after the rows of the wave's earlier patterns), five rows to a
///   spawn block; within a block a lower row lands nearer the player.
/// - Enemy   : an Enemy_Data ID (it needs an Enemy_MemoryPool_Data row). Index_X, Index_Y >= 0 is
///   its anchor cell; Size_X, Size_Y >= 1. An enemy bigger than one cell covers the columns
///   Index_X - Size_X + 1 .. Index_X and the rows Index_Y .. Index_Y + Size_Y - 1, and stands in
///   their middle. Keep anchors inside the grid: an enemy whose anchor row is outside it is not
///   spawned, nor is a grouped one whose anchor column is.
/// - GroupID : -1 (GameDefine._sNoneWaveEnemyGroupID) for an enemy on its own; enemies with the
///   same other ID form one group (effects aimed at an enemy group reach them all). Groups are
///   numbered in the order their first enemy appears in the file.
/// A line that is not one of these records, has another number of fields, or a number that does
/// not parse or is out of range, is left out and logged as an error.
/// </summary>
public class WavePatternInfo
{
	private int						_Size_X					= 0;
	private int						_Size_Y					= 0;
	private WavePatternAttribute	_WavePatternAttribute	= null;
	private List<WaveEnemyGroup>	_WaveEnemyGroupList		= new List<WaveEnemyGroup>();
	private WaveEnemyGroup			_NoneWaveEnemyGroup		= null;

	public WavePatternInfo()
	{
		_NoneWaveEnemyGroup = new WaveEnemyGroup( this );
	}

	public void		LoadFile( TextAsset textAsset )
	{
		_Size_X = 0;
		_Size_Y = 0;
		_WaveEnemyGroupList.Clear();
		_NoneWaveEnemyGroup = new WaveEnemyGroup( this );
		if( textAsset == null )
			return;

		Dictionary<int, WaveEnemyGroup> groupTable = new Dictionary<int, WaveEnemyGroup>();
		string[] lines = textAsset.text.Split( '\n' );
		for( int i = 0; i < lines.Length; i++ )
		{
			string line = lines[ i ].Trim();
			if( line.Length == 0 || line.StartsWith( "#" ) )
				continue;

			string[] fields = line.Split( new char[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries );
			int sizeX, sizeY;
			if( fields[ 0 ] == "Size" && fields.Length == 3
				&& int.TryParse( fields[ 1 ], out sizeX ) && sizeX >= 1
				&& int.TryParse( fields[ 2 ], out sizeY ) && sizeY >= 1 )
			{
				_Size_X = sizeX;
				_Size_Y = sizeY;
				continue;
			}

			WaveEnemyInfo waveEnemyInfo = new WaveEnemyInfo();
			int groupID;
			if( fields[ 0 ] == "Enemy" && fields.Length == 7
				&& uint.TryParse( fields[ 1 ], out waveEnemyInfo._EnemyID )
				&& int.TryParse( fields[ 2 ], out waveEnemyInfo._Index_X ) && waveEnemyInfo._Index_X >= 0
				&& int.TryParse( fields[ 3 ], out waveEnemyInfo._Index_Y ) && waveEnemyInfo._Index_Y >= 0
				&& int.TryParse( fields[ 4 ], out waveEnemyInfo._Size_X ) && waveEnemyInfo._Size_X >= 1
				&& int.TryParse( fields[ 5 ], out waveEnemyInfo._Size_Y ) && waveEnemyInfo._Size_Y >= 1
				&& int.TryParse( fields[ 6 ], out groupID ) )
			{
				WaveEnemyGroup waveEnemyGroup = _NoneWaveEnemyGroup;
				if( groupID != GameDefine._sNoneWaveEnemyGroupID )
				{
					if( !groupTable.TryGetValue( groupID, out waveEnemyGroup ) )
					{
						waveEnemyGroup = new WaveEnemyGroup( this );
						groupTable.Add( groupID, waveEnemyGroup );
						_WaveEnemyGroupList.Add( waveEnemyGroup );
					}
				}
				waveEnemyGroup.AddWaveEnemyInfo( waveEnemyInfo );
				continue;
			}

			Debug.LogError( "WavePatternInfo " + textAsset.name + " line " + ( i + 1 ) + " skipped: " + line );
		}
	}

	public void		SetWavePatternAttribute( WavePatternAttribute wavePatternAttribute )
	{
		_WavePatternAttribute = wavePatternAttribute;
	}

	public WavePatternAttribute	GetWavePatternAttribute()
	{
		return _WavePatternAttribute;
	}

	public int		GetNumWaveEnemyGroupInfo()
	{
		return _WaveEnemyGroupList.Count;
	}

	public WaveEnemyGroup	GetWaveEnemyGroupInfo_byIndex( int Index )
	{
		if( Index < 0 || Index >= _WaveEnemyGroupList.Count )
			return null;

		return _WaveEnemyGroupList[ Index ];
	}

	/// <summary>
	/// The enemies that belong to no group (GroupID -1); never null.
	/// </summary>
	public WaveEnemyGroup	GetNoneWaveEnemyGroup()
	{
		return _NoneWaveEnemyGroup;
	}

	public int		GetSize_X()
	{
		return _Size_X;
	}

	public int		GetSize_Y()
	{
		return _Size_Y;
	}
}
