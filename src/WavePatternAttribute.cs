/// <summary>
/// One line of a wave file: which pattern comes next, how long a tall enemy of it waits, and the
/// bonuses added to its enemies' speed, attack and HP. _WavePatternInfo is filled in once the
/// pattern file has loaded.
/// </summary>
public class WavePatternAttribute
{
	public string				_WavePatternFileName	= string.Empty;
	public WavePatternInfo		_WavePatternInfo		= null;
	public float				_AppearInterval			= 0f;
	public float				_MoveSpeed				= 0f;
	public float				_AttackValue			= 0f;
	public float				_StaminaValue			= 0f;
}
