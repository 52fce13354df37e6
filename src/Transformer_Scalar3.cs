using UnityEngine;

/// <summary>
/// Tween of a Vector3: linear from the initial value at time 0 to the first event and between events, the
/// last event's value after the last.
/// </summary>
public class Transformer_Scalar3 : Transformer
{
	private Vector3		_InitValue;

	public Transformer_Scalar3(Vector3 InitValue)
	{
		_InitValue			= InitValue;
	}

	/// <summary>
	/// The flag's meaning is not known; its only caller passes false and it changes nothing.
	/// </summary>
	public Transformer_Scalar3(Vector3 InitValue, bool IsUnused) : this(InitValue)
	{
	}

	public void			AddEvent(TransformerEvent_Scalar3 eventValue)
	{
		base.AddEvent(eventValue);
	}

	public Vector3		GetCurScalar3()
	{
		int index = FindCurEventIndex();
		if (index < 0)
		{
			// From the initial value at time 0 to the first event (a mover with one event slides).
			if (_EventList.Count == 0)
			{
				return _InitValue;
			}
			return _InitValue + (((TransformerEvent_Scalar3)_EventList[0])._Value - _InitValue) * (_CurTime / _EventList[0]._Time);
		}

		Vector3 startValue = ((TransformerEvent_Scalar3)_EventList[index])._Value;
		if (index == _EventList.Count - 1)
		{
			return startValue;
		}

		Vector3 endValue = ((TransformerEvent_Scalar3)_EventList[index + 1])._Value;
		return startValue + (endValue - startValue) * GetRate(index);
	}
}
