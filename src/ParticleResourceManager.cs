using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Cache of the particle prefabs loaded from Resources, keyed "FilePath/FileName" as the local
/// asset loader builds its paths. A failed load is not cached.
/// </summary>
public class ParticleResourceManager : MonoBehaviour
{
	private Dictionary<string, GameObject>		_ParticleResourceList = new Dictionary<string, GameObject>();

	public GameObject	LoadParticle(string FilePath, string FileName)
	{
		string key = string.Format("{0}/{1}", FilePath, FileName);
		GameObject prefab = null;
		if (_ParticleResourceList.TryGetValue(key, out prefab) == false)
		{
			prefab = Resources.Load(key, typeof(GameObject)) as GameObject;
			if (prefab != null)
			{
				_ParticleResourceList.Add(key, prefab);
			}
		}

		return prefab;
	}

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
