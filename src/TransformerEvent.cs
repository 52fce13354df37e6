/// <summary>
/// One keyframe: its absolute time from the start and the caller's payload, handed back in the
/// callbacks.
/// </summary>
public class TransformerEvent
{
	public float		_Time		= 0.0f;
	public object		_object		= null;
}
