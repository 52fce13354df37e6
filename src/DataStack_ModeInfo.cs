/// <summary>
/// Carries a single game mode value, with no logic or initial value set.
/// </summary>
public class DataStack_ModeInfo
{
	public eGameMode			_eGameMode;
}
