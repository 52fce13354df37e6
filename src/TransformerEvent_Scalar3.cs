/*
 * Keyframe holding a Vector3 for Transformer_Scalar3, with an optional payload.
 */
using UnityEngine;

/// <summary>
/// Keyframe of a Transformer_Scalar3.
/// </summary>
public class TransformerEvent_Scalar3 : TransformerEvent
{
	public Vector3		_Value		= Vector3.zero;

	public TransformerEvent_Scalar3(float Time, Vector3 Value)
	{
		_Time		= Time;
		_Value		= Value;
	}

	/// <summary>
	/// Same as above, but also stores obj as _object instead of leaving it null.
	/// </summary>
	public TransformerEvent_Scalar3(float Time, Vector3 Value, object obj)
	{
		_Time		= Time;
		_Value		= Value;
		_object		= obj;
	}
}
