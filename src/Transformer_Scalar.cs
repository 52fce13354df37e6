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
		int index = FindCurEventIndex();
		if (index < 0)
		{
			// From the initial value at time 0 to the first event (a mover with one event slides).
			if (_EventList.Count == 0)
			{
				return _InitValue;
			}
			return _InitValue + (((TransformerEvent_Scalar)_EventList[0])._Value - _InitValue) * (_CurTime / _EventList[0]._Time);
		}

		float startValue = ((TransformerEvent_Scalar)_EventList[index])._Value;
		if (index == _EventList.Count - 1)
		{
			return startValue;
		}

		float endValue = ((TransformerEvent_Scalar)_EventList[index + 1])._Value;
		return startValue + (endValue - startValue) * GetRate(index);
	}
}
