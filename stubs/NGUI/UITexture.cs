// Replacement for NGUI's UITexture (a widget showing a whole texture), written for this project from
// its callers: mainTexture (help and ad images). Described as `texture NAME`.
using UnityEngine;

public class UITexture : UIWidget
{
	[SerializeField] Texture mTexture;

	public override Texture mainTexture
	{
		get { return mTexture; }
		set { if (mTexture != value) { mTexture = value; mChanged = true; } }
	}

	public override string Describe()
	{
		if (!enabled) return null;
		return "texture " + (mTexture != null ? mTexture.name : "(none)") + Visibility();
	}
}
