using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Materials by key: loaded from Resources (key filePath + MaterialFileName, filePath with its
/// trailing "/") or made by the caller and added. A failed load returns null and is not cached.
/// </summary>
public class MaterialResourceManager
{
	private Dictionary<string, Material>	_MaterialResourceList = new Dictionary<string, Material>();

	public MaterialResourceManager()
	{
	}

	public Material		FindMaterial(string Key)
	{
		Material material = null;
		_MaterialResourceList.TryGetValue(Key, out material);
		return material;
	}

	public void			AddMaterial(string Key, Material material)
	{
		_MaterialResourceList[Key] = material;
	}

	public Material		LoadMaterial(string filePath, string MaterialFileName)
	{
		Material material = FindMaterial(filePath + MaterialFileName);
		if (material == null)
		{
			material = Resources.Load(filePath + MaterialFileName, typeof(Material)) as Material;
			if (material != null)
			{
				AddMaterial(filePath + MaterialFileName, material);
			}
		}

		return material;
	}

	public void			RemoveMaterialAll()
	{
		_MaterialResourceList.Clear();
	}
}
