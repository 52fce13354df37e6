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
		int from, to;
		float rate = GetSegment(out from, out to);
		Vector3 start = GetValue(from);
		return start + (GetValue(to) - start) * rate;
	}

	// An event's value; -1 is the initial value.
	private Vector3		GetValue(int Index)
	{
		return Index < 0 ? _InitValue : ((TransformerEvent_Scalar3)_EventList[Index])._Value;
	}
}
