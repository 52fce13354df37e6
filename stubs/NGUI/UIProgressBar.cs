// Replacement for NGUI's UIProgressBar, written for this project from its callers: value (the
// continue timer, the update bar). Described as `slider 0.42`.
using System.Globalization;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	[SerializeField] protected float mValue = 1f;

	// 0..1
	public float value
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}

	public override string Describe()
	{
		if (!enabled) return null;
		return "slider " + mValue.ToString("0.00", CultureInfo.InvariantCulture);
	}
}
