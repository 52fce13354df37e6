using System.Collections.Generic;

/// <summary>
/// The enemies of one group of a wave pattern (or the pattern's ungrouped enemies), in file order.
/// </summary>
public class WaveEnemyGroup
{
	private WavePatternInfo			_WavePatternInfo	= null;
	private List<WaveEnemyInfo>		_WaveEnemyInfoList	= new List<WaveEnemyInfo>();

	public WaveEnemyGroup( WavePatternInfo wavePatternInfo )
	{
		_WavePatternInfo = wavePatternInfo;
	}

	public void		AddWaveEnemyInfo( WaveEnemyInfo waveEnemyInfo )
	{
		waveEnemyInfo._WaveEnemyGroup = this;
		_WaveEnemyInfoList.Add( waveEnemyInfo );
	}

	public int		GetNumWaveEnemyInfo()
	{
		return _WaveEnemyInfoList.Count;
	}

	public WaveEnemyInfo	GetWaveEnemyInfo_byIndex( int Index )
	{
		if( Index < 0 || Index >= _WaveEnemyInfoList.Count )
			return null;

		return _WaveEnemyInfoList[ Index ];
	}

	public WavePatternInfo	GetWavePatternInfo()
	{
		return _WavePatternInfo;
	}
}
