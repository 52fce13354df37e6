// Replacement for NGUI's UIBasicSprite, written for this project from its callers: fillAmount
// (the spin gauge of GUI_InGame).
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
	[SerializeField] protected float mFillAmount = 1f;

	// Part of the sprite shown, 0..1.
	public float fillAmount
	{
		get { return mFillAmount; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mFillAmount != v) { mFillAmount = v; mChanged = true; }
		}
	}
}
