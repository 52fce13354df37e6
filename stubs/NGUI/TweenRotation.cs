// Replacement for NGUI's TweenRotation, written for this project from its callers: turns the object's
// local rotation from -> to (Euler angles in degrees, interpolated per axis).
using UnityEngine;

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localRotation = Quaternion.Euler(from * (1f - factor) + to * factor);
	}
}
