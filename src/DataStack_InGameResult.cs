/// <summary>
/// Holds only public fields with no logic, each starting at its type's default.
/// </summary>
public class DataStack_InGameResult
{
	public eGameMode			_eGameMode;
	public int					_EnemyDieCount;
	public float				_ClearTime;
	public int					_TurnCount;
	public bool					_IsStageClear;
	public int					_Score;
	public int					_WaveNumber;
}
