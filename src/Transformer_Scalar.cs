/// <summary>
/// Tween of one float: the initial value before the first event, linear between events, the
/// last event's value after the last.
/// </summary>
public class Transformer_Scalar : Transformer
{
	private float		_InitValue;

	public Transformer_Scalar(float InitValue)
	{
		_eTransformerType	= eTransformerType.eTransformerType_Scalar;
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
			return _InitValue;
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
