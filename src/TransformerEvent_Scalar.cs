/// <summary>
/// Keyframe of a Transformer_Scalar.
/// </summary>
public class TransformerEvent_Scalar : TransformerEvent
{
	/// <summary>
	/// The float this keyframe holds; Transformer_Scalar's GetCurScalar interpolates toward it from
	/// the keyframe before.
	/// </summary>
	public float		_Value		= 0.0f;

	public TransformerEvent_Scalar(float Time, float Value)
	{
		_Time		= Time;
		_Value		= Value;
	}

	/// <summary>
	/// Also stores obj as _object; the two-argument form leaves _object null.
	/// </summary>
	public TransformerEvent_Scalar(float Time, float Value, object obj)
	{
		_Time		= Time;
		_Value		= Value;
		_object		= obj;
	}
}
