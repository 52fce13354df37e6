using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes effects by name: the Resource_Data "Particle" row gives the prefab, which is
/// instantiated at once and played. Update ends one-shot effects when their time is up (their
/// callback fires, then the object goes) and forgets effects a scene change destroyed.
/// </summary>
public class ParticleManager
{
	private List<ParticleInfo>			_ParticleInfoList			= new List<ParticleInfo>();
	private ParticleResourceManager		_ParticleResourceManager;

	public ParticleManager()
	{
		GameObject go = new GameObject("ParticleResourceManager");
		Object.DontDestroyOnLoad(go);
		_ParticleResourceManager = go.AddComponent<ParticleResourceManager>();
	}

	public ParticleInfo		LoadParticleSystem(string Name, Vector3 vPos, ParticleInfo.OnDoneParticle onLoaded)
	{
		return LoadParticleSystem(Name, null, vPos, Quaternion.identity, onLoaded);
	}

	public ParticleInfo		LoadParticleSystem(string Name, Vector3 vPos, Quaternion rot, ParticleInfo.OnDoneParticle onLoaded)
	{
		return LoadParticleSystem(Name, null, vPos, rot, onLoaded);
	}

	public ParticleInfo		LoadParticleSystem(string Name, object ParametaData, Vector3 vPos, ParticleInfo.OnDoneParticle onLoaded)
	{
		return LoadParticleSystem(Name, ParametaData, vPos, Quaternion.identity, onLoaded);
	}

	/// <summary>
	/// Always returns a handle. onLoaded runs only when the prefab was found and made.
	/// </summary>
	private ParticleInfo	LoadParticleSystem(string Name, object ParametaData, Vector3 vPos, Quaternion rot, ParticleInfo.OnDoneParticle onLoaded)
	{
		GameObject prefab = null;
		ExcelData_ResourceDataInfo resourceDataInfo = ExcelDataManager.Instance.GetExcelData<ExcelData_ResourceData>().FindResourceDataInfo_ForParticle(Name);
		if (resourceDataInfo != null)
		{
			prefab = _ParticleResourceManager.LoadParticle(resourceDataInfo._FilePath, resourceDataInfo._FileName);
		}

		GameObject go = null;
		if (prefab != null)
		{
			go = Object.Instantiate(prefab) as GameObject;
			go.name = Name;
		}
		else
		{
			Debug.LogWarning("Particle not found : " + Name);
		}

		ParticleInfo particleInfo = new ParticleInfo(go, ParametaData);
		particleInfo.SetPosition(vPos);
		particleInfo.SetRotation(rot);
		particleInfo.OnPlay();
		_ParticleInfoList.Add(particleInfo);

		if (go != null && onLoaded != null)
		{
			onLoaded(particleInfo);
		}

		return particleInfo;
	}

	public void				RemoveParticleInfo(ParticleInfo particleInfo)
	{
		if (particleInfo != null)
		{
			_ParticleInfoList.Remove(particleInfo);
			particleInfo.Destroy();
		}
	}

	public void				Update()
	{
		// Callbacks may load or remove effects.
		ParticleInfo[] particleInfos = _ParticleInfoList.ToArray();
		foreach (ParticleInfo particleInfo in particleInfos)
		{
			if (_ParticleInfoList.Contains(particleInfo) == false)
			{
				continue;
			}

			if (particleInfo.IsGone())
			{
				_ParticleInfoList.Remove(particleInfo);
			}
			else if (particleInfo.Update(Time.deltaTime))
			{
				particleInfo.OnDone();
				RemoveParticleInfo(particleInfo);
			}
		}
	}
}
