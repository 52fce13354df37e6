// Replacement for NGUI's UISprite (a sprite of an atlas), written for this project from its callers:
// spriteName, fillAmount; its atlas (mAtlas) comes from the view files. Described as `sprite NAME`
// (+ fill when below 1).
using System.Globalization;
using UnityEngine;

public class UISprite : UIBasicSprite
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName;

	public string spriteName
	{
		get { return mSpriteName; }
		set { if (mSpriteName != value) { mSpriteName = value; mChanged = true; } }
	}

	public override Material material { get { return mAtlas != null ? mAtlas.spriteMaterial : null; } }

	public override string Describe()
	{
		if (!enabled) return null;
		string s = "sprite " + (string.IsNullOrEmpty(mSpriteName) ? "(none)" : mSpriteName);
		if (fillAmount < 1f) s += " fill " + fillAmount.ToString("0.00", CultureInfo.InvariantCulture);
		return s + Visibility();
	}
}
