using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads textures from Resources once per key and caches them, as ModelResourceManager does for
/// models. The key is filePath + TextureFileName with no separator, so filePath carries its own
/// trailing "/". A failed load returns null and is not cached.
/// </summary>
public class TextureResourceManager
{
	private Dictionary<string, Texture>		_LoadingTextureResourceList = new Dictionary<string, Texture>();

	public TextureResourceManager()
	{
	}

	public Texture		LoadTexture(string filePath, string TextureFileName)
	{
		Texture texture = null;
		if (_LoadingTextureResourceList.TryGetValue(filePath + TextureFileName, out texture) == false)
		{
			texture = Resources.Load(filePath + TextureFileName, typeof(Texture)) as Texture;
			if (texture != null)
			{
				_LoadingTextureResourceList.Add(filePath + TextureFileName, texture);
			}
		}

		return texture;
	}

	public void			RemoveTextureAll()
	{
		_LoadingTextureResourceList.Clear();
	}
}
