/*
 * Loads every sound listed in the sound spreadsheet from Resources at construction, and later from
 * an asset bundle, keeping the clips in one list searched by clip name. Effects play on an
 * AudioSource on the app instance's object. Each background sound gets its own new GameObject, and
 * only the latest one is tracked for volume changes and stopping. Volume starts at 1 or 0
 * depending on the sound-on setting.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundPlayer
{
	private AudioSource			_playBackgroundSound;
	private List<AudioClip>		_SoundSources			= new List<AudioClip>();
	private float				_Volume						= 1.0f;

	// Use this for initialization
	public SoundPlayer()
	{
		Initialize();

		// With no game data yet, the volume stays at 1.
		if (AppInstance.Instance._GameData != null)
			_Volume = (AppInstance.Instance._GameData.IsSoundOn() == true) ? 1.0f : 0.0f;
	}
	
	public void Initialize()
	{
		int numSoundInfo = ExcelDataManager.Instance.GetExcelData<ExcelData_Sound>().GetNumSoundInfo();
		for (int i = 0; i < numSoundInfo; ++i)
		{
			ExcelData_SoundInfo excelDataSoundInfo = ExcelDataManager.Instance.GetExcelData<ExcelData_Sound>().GetSoundInfo_byIndex(i);;
			if (excelDataSoundInfo != null)
			{
				AudioClip sound = Resources.Load<AudioClip>(excelDataSoundInfo._FolderPath + "/" + excelDataSoundInfo._FileName);

				if (sound != null)
				{
					// Marking each clip DontDestroyOnLoad keeps it alive across scene loads.
					GameObject.DontDestroyOnLoad(sound);
					_SoundSources.Add(sound);
				}
			}
		}
    }
 
	public void	OnDone_SoundLoading(AssetBundleBlock assetBundleBlock)
	{
		assetBundleBlock.ReleaseCallback(OnDone_SoundLoading);

		int numSoundInfo = ExcelDataManager.Instance.GetExcelData<ExcelData_Sound>().GetNumSoundInfo();
		for (int i = 0; i < numSoundInfo; ++i)
		{
			ExcelData_SoundInfo excelDataSoundInfo = ExcelDataManager.Instance.GetExcelData<ExcelData_Sound>().GetSoundInfo_byIndex(i);;
			if (excelDataSoundInfo != null)
			{
				// Bundle clips are appended after the Resources ones. A name present in both is
				// listed twice, and playback uses the first match, which is the Resources clip.
				AudioClip sound = assetBundleBlock.FindAsset(excelDataSoundInfo._FolderPath, excelDataSoundInfo._FileName) as AudioClip;

				if (sound != null)
				{
					//AssetBundle에서 로드된 asset는 dontdestroyonload되어있음
					GameObject.DontDestroyOnLoad(sound);
					_SoundSources.Add(sound);
				}
			}
		}
	}

	public void OnDestroy()
	{
		_SoundSources.Clear();
	}

	public void	Update ()
	{
	}

	public void EffSoundPlay(string filename)
	{
		EffSoundPlay(filename, false);
	}

	/// <summary>
	/// Effects share one AudioSource on AppInstance. Non-looping ones overlap via PlayOneShot and
	/// leave its loop flag, while a looping one replaces that source's clip. Volume is reapplied on
	/// every play.
	/// </summary>
	public void EffSoundPlay(string filename, bool loop)
	{
		foreach (AudioClip clip in _SoundSources)
		{
			if (clip != null && clip.name == filename)
			{
				// The shared effect source is added on first use and reused on every later call.
				AudioSource audio = AppInstance.Instance.gameObject.audio;
				if (audio == null)
					audio = AppInstance.Instance.gameObject.AddComponent<AudioSource>();

				audio.volume				= _Volume;
				audio.rolloffMode			= AudioRolloffMode.Linear;
				audio.ignoreListenerVolume	= true;
				if (loop == false)
					audio.PlayOneShot(clip);
				else
				{
					audio.loop				= loop;
					audio.clip				= clip;
					audio.Play();
				}
				
				break;
			}
		}
	}

	public void BackGroundSoundPlay(string filename, bool loop)
	{
		foreach (AudioClip clip in _SoundSources)
		{
			if (clip != null && clip.name == filename)
			{
				// Each call makes a new GameObject and replaces the tracked source without
				// stopping the old one, so callers stop the current background sound before
				// playing another.
				GameObject	gameObject				= new GameObject(clip.name);
				AudioSource audio					= gameObject.AddComponent<AudioSource>();
				audio.loop							= loop;
				audio.clip							= clip;
				audio.volume						= _Volume;
				audio.rolloffMode					= AudioRolloffMode.Linear;
				audio.ignoreListenerVolume			= true;
				audio.Play							();
				_playBackgroundSound				= audio;
				
				if (loop == false)
					GameObject.Destroy(gameObject, clip.length);

				break;
			}
		}
	}
	
	public void SetVolume(float volume)
	{
		// The new volume applies to the tracked background source at once and to effects on their
		// next play. Earlier background objects keep their old volume.
		_Volume					= volume;
		
		if (_playBackgroundSound != null)
			_playBackgroundSound.volume	= _Volume;
	}
	
	/// <summary>
	/// Stops the source and destroys its object.
	/// </summary>
	public void	StopBackGroundSound()
	{
		if (_playBackgroundSound != null)
		{
			_playBackgroundSound.Stop();
			GameObject.Destroy(_playBackgroundSound.gameObject);
		}
	}
}
