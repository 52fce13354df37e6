/// <summary>
/// Tween of one float: linear from the initial value at time 0 to the first event and between events, the
/// last event's value after the last.
/// </summary>
public class Transformer_Scalar : Transformer
{
	private float		_InitValue;

	public Transformer_Scalar(float InitValue)
	{
		_InitValue			= InitValue;
	}

	public void			AddEvent(TransformerEvent_Scalar eventValue)
	{
		base.AddEvent(eventValue);
	}

	public float		GetCurScalar()
	{
		int from, to;
		float rate = GetSegment(out from, out to);
		float start = GetValue(from);
		return start + (GetValue(to) - start) * rate;
	}

	// An event's value; -1 is the initial value.
	private float		GetValue(int Index)
	{
		return Index < 0 ? _InitValue : ((TransformerEvent_Scalar)_EventList[Index])._Value;
	}
}
