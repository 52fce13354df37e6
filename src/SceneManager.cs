/*
 * Keeps the current scene type and the matching Scene object found in the loaded level, and
 * switches levels. ChangeScene empties the app-wide managers and resource caches, destroys the
 * current Scene, collects garbage, unloads unused assets, loads the new level by name, then
 * records its type. Update clears the loading flag once the level finishes streaming.
 */
using UnityEngine;

public class SceneManager
{
	[SerializeField]
	public eSceneType	_eCurrSceneType;
	private Scene		_CurrScene;

	private bool		_NewSceneLoading;

	public SceneManager()
	{
		Initialize();
	}

	public void		Initialize()
	{
		QualitySettings.antiAliasing= 2;
		Input.multiTouchEnabled		= false;
	}

	public void Update()
	{
		// The enum value doubles as the level index, and the flag clears only when progress is
		// exactly 1.0.
		if(Application.GetStreamProgressForLevel((int)_eCurrSceneType) == 1.0f && _NewSceneLoading)
		{
			_NewSceneLoading	= false;
		}
	}

	public void		ChangeScene(eSceneType eType, bool ShowLoadScene)
	{
		// Default Manager
		AppInstance.Instance._EnemyManager.RemoveCharacterAll();
		AppInstance.Instance._EnemyManager.InGameOut();
		AppInstance.Instance._GameEventManager.RemoveGameEventAll();
		AppInstance.Instance._Used_EffectManager.RemoveEffectAll();
		
		// Resource Manager
		AppInstance.Instance._MaterialResourceManager.RemoveMaterialAll();
		AppInstance.Instance._ModelResourceManager.RemoveModelAll();
		AppInstance.Instance._TextureResourceManager.RemoveTextureAll();
		AppInstance.Instance._CharacterSMRResourceManager.RemoveAll();

		AppInstance.Instance._AssetBundleLoadManager.RemoveAll();
		
		AppInstance.Instance._GUI_Manager.OnSceneChange();
		
		// Animation User Event
		AnimEventHandler.ClearLoadModelList();

		GameInfo._IsNGUIClickActive		= true;
		if(_CurrScene != null)
		{
			_CurrScene.Destroy();
		}
		
        // Runs after the managers have dropped their references, so the collection and
        // UnloadUnusedAssets can free what those managers held.
        System.GC.Collect();
        Resources.UnloadUnusedAssets();
		
		// The enum value also indexes the scene-name table, so the two must stay in the same
		// order.
		Application.LoadLevel(GameDefine._StrSceneName[(int)eType]);
		
		SetCurrSceneType(eType);
		
		if(ShowLoadScene)
		{
			_NewSceneLoading	= true;
		}
	}

	
	public void		SetCurrSceneType(eSceneType eType)
	{
		_eCurrSceneType		= eType;
		
		// A type with no case here leaves _CurrScene holding the previous reference.
		switch(_eCurrSceneType)
		{
			case eSceneType.eSceneType_Logo:			_CurrScene	= (Scene)Object.FindObjectOfType(typeof(Logo));					break;
			case eSceneType.eSceneType_Init:			_CurrScene	= (Scene)Object.FindObjectOfType(typeof(Init));					break;
			case eSceneType.eSceneType_InGame:			_CurrScene	= (Scene)Object.FindObjectOfType(typeof(InGame));				break;
			case eSceneType.eSceneType_InGameAfter:		_CurrScene	= (Scene)Object.FindObjectOfType(typeof(InGameAfter));			break;
		}
	}

	/// <summary>
	/// On a type mismatch each getter returns null instead of attempting the cast.
	/// </summary>
	public Logo			GetScene_Logo()				{	return eSceneType.eSceneType_Logo		== _eCurrSceneType ? (Logo)_CurrScene : null;				}	
	public Init			GetScene_Init()				{	return eSceneType.eSceneType_Init		== _eCurrSceneType ? (Init)_CurrScene : null;				}
	public InGame		GetScene_InGame()			{	return eSceneType.eSceneType_InGame		== _eCurrSceneType ? (InGame)_CurrScene : null;				}
	public InGameAfter	GetScene_InGameAfter()		{	return eSceneType.eSceneType_InGameAfter== _eCurrSceneType ? (InGameAfter)_CurrScene : null;		}

	public void OnGamePause()
	{
		// Toggles pause: any nonzero scale, such as 0.5, goes to 0, and resuming always sets 1.0,
		// not the earlier value.
		if(Time.timeScale != 0)
		{
			Time.timeScale			= 0f;
			GameInfo._IsInGamePause	= true;		
		}
		else if(Time.timeScale == 0f)
		{
			Time.timeScale			= 1.0f;
			GameInfo._IsInGamePause	= false;		
			
		}
	}

	public void OnGameQuit()
	{
		Application.Quit();
	}
}
