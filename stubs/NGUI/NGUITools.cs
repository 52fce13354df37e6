// Replacement for NGUI's NGUITools, written for this project from its callers (UISpriteNumber).
using UnityEngine;

public static class NGUITools
{
	// Premultiplied alpha: the colour channels scaled by the alpha.
	public static Color ApplyPMA(Color c)
	{
		return new Color(c.r * c.a, c.g * c.a, c.b * c.a, c.a);
	}
}
