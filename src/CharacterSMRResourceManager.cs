/*
 * Caches GameObjects under a "FilePath/FileName" key. Lookups return null on a miss, and RemoveAll
 * empties the cache.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterSMRResourceManager
{
	private Dictionary<string, GameObject>       _LoadingMeshList = new Dictionary<string, GameObject>();  

	public CharacterSMRResourceManager()
	{
	}
	
	public GameObject		FindGameObject(string FilePath, string FileName)
	{
		string      _FileNameKey = FilePath + "/" + FileName;
		if (_LoadingMeshList.ContainsKey(_FileNameKey) == true)
		{
			return _LoadingMeshList [_FileNameKey];
		}
		return (null);
	}
	
	public void     AddGameObject(string FilePath, string FileName, GameObject gameObject)
	{
		string      _FileNameKey = FilePath + "/" + FileName;
		// A repeated add for the same key is ignored, so the first object stored for that key
		// stays.
		if (_LoadingMeshList.ContainsKey(_FileNameKey) == false)
		{
			_LoadingMeshList.Add(_FileNameKey, gameObject);
		}
	}

	public void		RemoveAll()
	{
		_LoadingMeshList.Clear();
	}
}
