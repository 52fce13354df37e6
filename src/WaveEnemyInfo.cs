/// <summary>
/// One enemy of a wave pattern: its Enemy_Data ID, anchor cell and size in cells. WaveComposition
/// shifts _Index_Y into wave-wide row order and sets _EnemyGroup.
/// </summary>
public class WaveEnemyInfo
{
	public uint					_EnemyID		= 0;
	public int					_Index_X		= 0;
	public int					_Index_Y		= 0;
	public int					_Size_X			= 1;
	public int					_Size_Y			= 1;
	public EnemyGroup			_EnemyGroup		= null;
	public WaveEnemyGroup		_WaveEnemyGroup	= null;
}
