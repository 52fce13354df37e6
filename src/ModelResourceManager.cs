/*
 * Loads GameObject prefabs from Resources and caches them under filePath joined to the model name
 * with no separator. Cached entries can be removed by key, by object, or all at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class ModelResourceManager
{
	private Dictionary<string, GameObject>		_LoadingModelResourceList = new Dictionary<string, GameObject>();

	public ModelResourceManager()
	{
            
        }
	
	public GameObject	LoadModel(string filePath, string ModelFileName)
	{
		GameObject gameObject = FindModel(filePath, ModelFileName);
		if (gameObject == null)
		{
			// The path is joined directly, so filePath has to end with its own separator:
			// "Models/" plus "Ship" gives "Models/Ship". A failed load is not cached and returns
			// null.
			gameObject = Resources.Load(filePath + ModelFileName, typeof(GameObject)) as GameObject;

			if (gameObject != null)
			{
				_LoadingModelResourceList.Add(filePath + ModelFileName, gameObject);
			}
		}

		return (gameObject);
	}
	
	private GameObject	FindModel(string filePath, string ModelFileName)
	{
		foreach (var item in _LoadingModelResourceList)
		{
			if (item.Key == filePath + ModelFileName)
			{
				return (item.Value);
			}
		}
		
		return (null);
	}

	public void			RemoveModel(string filePath, string ModelFileName)
	{
		foreach (var item in _LoadingModelResourceList)
		{
			if (item.Key == filePath + ModelFileName)
			{
				// Breaking right after Remove matters, because continuing a foreach over a
				// Dictionary that has changed would throw.
				_LoadingModelResourceList.Remove(item.Key);
				break;
			}
		}
    }
    
    public void     RemoveModel(GameObject ob)
    {
		foreach (var item in _LoadingModelResourceList)
		{
			if (item.Value == ob)
			{
				_LoadingModelResourceList.Remove(item.Key);
				break;
			}
		}
	}

	public void			RemoveModelAll()
	{
		_LoadingModelResourceList.Clear();
	}
}
