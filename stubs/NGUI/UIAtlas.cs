// Replacement for NGUI's UIAtlas (a material whose texture holds named sprites), written for this
// project from its callers (UISpriteNumber looks up one sprite per character).
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	public List<UISpriteData> spriteList = new List<UISpriteData>();
	public Material spriteMaterial;
	public bool premultipliedAlpha;

	// null when the atlas has no sprite of that name.
	public UISpriteData GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name)) return null;
		foreach (UISpriteData s in spriteList)
			if (s != null && s.name == name) return s;
		return null;
	}

}
