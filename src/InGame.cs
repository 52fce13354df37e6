/*
 * Runs the in-game scene. Initialize pops the mode info and resets characters and game info, and
 * for the endless mode it builds the controller, game mode and background.
 * LoadingComplete_AssetBundle creates the player, trap, ball and enemy pool as their bundles
 * report in, and it raises a flag once all six slots are in. Each frame in the in-game scene type,
 * Update drives the mode, background and controller. Once the flag is set and more than three
 * seconds have accumulated, Update captures the camera, applies the selected stone's effects and
 * removes the loading panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class InGame : Scene
{
	private GameMode			_GameMode					= null;
	
	private InGameController	_InGameController			= null;
	private InGameBackGround	_InGameBackGround			= null;

	private CharacterMemoryPoolGroup _CharacterMemoryPoolGroup = null;
	private CharacterColorVariable   _CharacterColorVariable   = null;

	private Vector3				_CameraPos					= Vector3.zero;
	private Quaternion			_CameraRot					= new Quaternion(0, 0, 0, 1);
    private float				_BaseFOV					= 0.0f;

	private bool				_IsLoadingCompelete			= false;
	/// <summary>
	/// Holds one flag per asset bundle slot, indexed by the eInGameStartAssetBundleType value.
	/// Loading counts as complete only when all six flags are true.
	/// </summary>
	private bool[]				_IsLoading_AssetBundle		= new bool[6];
	
	private DataStack_ModeInfo	_DataStack_ModeInfo			= null;

	/// <summary>
	/// Counts the seconds accumulated by Update while the scene type is in-game. The completion
	/// step waits until this passes 3.
	/// </summary>
	private float				_LoadingTick				= 0.0f;

	public override void	Initialize()
	{
		AppInstance.Instance._SceneManager.SetCurrSceneType(eSceneType.eSceneType_InGame);

		for (uint ui = 0 ; ui < 6 ; ui++)
		{
			_IsLoading_AssetBundle[ui] = false;
		}

		// The mode info is popped here and pushed back in Destroy, so the data stack holds it
		// again after this scene ends.
		_DataStack_ModeInfo			= AppInstance.Instance._DataStackManager.Pop<DataStack_ModeInfo>();

		AppInstance.Instance._CharacterManager.RemoveAll();

		GameInfo.Reset();

		eGameMode		eMode		= _DataStack_ModeInfo._eGameMode;

		// Only the endless mode sets anything up. Other modes leave the mode, controller and
		// background null, which Update and Destroy tolerate.
		switch (eMode)
		{
			case eGameMode.eGameMode_Endless:
				{
					_InGameController			= new InGameController_Normal();

					_GameMode								= new GameMode_Endless();

					AppInstance.Instance._EnemyManager.SetGameMode(_GameMode);
					
					InGameBackGround_Normal		backgroundNormal	= new InGameBackGround_Normal();
					_InGameBackGround							= backgroundNormal;
					
					backgroundNormal.CreateBackGround(GameDefine._InGame_Endless_StageMap_ResID, _DataStack_ModeInfo);
					
					_CharacterColorVariable = new CharacterColorVariable();
					_CharacterColorVariable.OnLoad();
				}
				break;
		}
		
		AppInstance.Instance._GUI_Manager.Attach<GUI_InGame>(eGUIPanel_OnlyOne.InGame);		// In-Game ...
	}
	
	public override void	Destroy()
	{
		// The mode info is pushed back whatever the mode was, including modes that set nothing up.
		AppInstance.Instance._DataStackManager.Push(_DataStack_ModeInfo);

		if (_GameMode != null)
		{
			_GameMode.OnDestroy();
		}

		if (_CharacterMemoryPoolGroup != null)
		{
			_CharacterMemoryPoolGroup.Clear();
		}
	}

	public override void	Update()
	{
		if (AppInstance.Instance._SceneManager._eCurrSceneType == eSceneType.eSceneType_InGame)
		{
			if (_GameMode != null)
			{
				_GameMode.Update();
			}
			
			if (_InGameBackGround != null)
			{
				_InGameBackGround.Update();
			}

			if (_InGameController != null)
			{
				_InGameController.Update();
			}

			_LoadingTick	+= Time.deltaTime;
			
			// Clearing the flag right after the completion step keeps that step from running again
			// on the next frame.
			if (_IsLoadingCompelete == true &&
				_LoadingTick > 3.0f)
			{
				InGameStartAssetBundleLoadingComplete();
				_IsLoadingCompelete	= false;
			}
			
		}
	}

	public void				LoadingComplete_AssetBundle(eInGameStartAssetBundleType eType)
	{
        Debug.Log(" LoadingComplete_AssetBundle : " + eType.ToString());
		
		// Once every slot has reported, further reports are ignored until Update has run the
		// completion step and cleared the flag.
		if (_IsLoadingCompelete == true)
			return;
		
		// The enum value is used directly as an index into the six-slot array, so it has to lie
		// between 0 and 5.
		_IsLoading_AssetBundle[(uint)eType]	= true;
		
		switch (eType)
		{
		case eInGameStartAssetBundleType.eInGameStartAssetBundle_BG:
			{
				// The BG bundle creates the player here. InGameStartAssetBundleLoadingComplete
				// later reads that player from the character manager.
				AppInstance.Instance._CharacterManager.CreateCharacter_Player();
				AppInstance.Instance._CharacterManager.CreateCharacter_Trap();
			}
			break;
		case eInGameStartAssetBundleType.eInGameStartAssetBundle_Player:
			{
				AppInstance.Instance._SceneManager.GetScene_InGame().GetInGameController().CreateBallObject();
				// The pool group exists only after the Player bundle reports, which is why Destroy
				// null-checks it before clearing.
				_CharacterMemoryPoolGroup	= new CharacterMemoryPoolGroup();
				_CharacterMemoryPoolGroup.CreateMemoryPool_Enemy();

			}
			break;

		case eInGameStartAssetBundleType.eInGameStartAssetBundle_Enemys:
			{
			}
			break;
		}
		
		// The flag is recomputed from all slots on every report. For example, if only BG and
		// Player have reported, four slots are still false and the flag ends false.
		_IsLoadingCompelete	= true;
		for (uint ui = 0 ; ui < 6 ; ui++)
		{
			if (_IsLoading_AssetBundle[ui] == false)
			{
				_IsLoadingCompelete = false;
			}
		}
	}

	private void		InGameStartAssetBundleLoadingComplete()
	{
		// The camera's position, rotation and field of view at this moment become the baseline
		// that ResetCamera restores after SetCamera changes them.
		_CameraPos				= Camera.main.transform.position;
		_CameraRot				= Camera.main.transform.rotation;
		_BaseFOV				= Camera.main.fieldOfView;

		uint							selectedstoneid	= AppInstance.Instance._MyInfo.UserInfo.selectstoneid;
		// The selected stone id from the user info picks the ball data row whose effect ids are
		// applied to the player.
		ExcelData_BallDataInfo			ballDataInfo	= ExcelDataManager.Instance.GetExcelData<ExcelData_BallData>().FindItem(selectedstoneid);

		Character_Player				player			= AppInstance.Instance._CharacterManager.GetCharacter_Player();

		foreach (uint effect in ballDataInfo._EffectIDList)
		{
			// Zero ids are skipped, and so are ids with no stone effect row or with no used effect
			// returned. Each effect gets an empty target list.
			if (effect != 0)
			{
				ExcelData_EffectDataInfo effectInfo = ExcelDataManager.Instance.GetExcelData<ExcelData_EffectData_Stone>().FindItem(effect);
				if (effectInfo != null)
				{
					Used_Effect usedEffect = AppInstance.Instance._Used_EffectManager.Used_Effect
					    (player,
					     new List<Character>(),
					     effectInfo);
					if (usedEffect != null)
					{
						usedEffect.ActiveEffect(true);
					}
				}
			}
		}

		// The game mode is told about completion only after the stone effects are active. After
		// that the loading panel is removed.
		_GameMode.OnInGameAssetBundleLoadingComplete();
		
		AppInstance.Instance._GUI_Manager.DeAttach(eGUIPanel_OnlyOne.Loading);				// Loading ... DeAttach...
	}
  
  public void OnInGameContinue()
  {
    // Resumes the mode, controller and enemies, then restarts the background sound from sound info
    // 2 in a loop. If that row is missing, the background stays silent.
    _GameMode.OnInGameContinue();
    _InGameController.OnInGameContinue();
    AppInstance.Instance._EnemyManager.OnInGameContinue();

    AppInstance.Instance._SoundPlayer.StopBackGroundSound();
    ExcelData_SoundInfo info = ExcelDataManager.Instance.GetExcelData<ExcelData_Sound>().FindSoundInfo(2);
    if (info != null)
      AppInstance.Instance._SoundPlayer.BackGroundSoundPlay(info._FileName, true);
  }

	public void					SetCamera(Vector3 pos, Quaternion rot)
	{
		Camera.main.transform.position		= pos;
		Camera.main.transform.rotation		= rot;
		// The field of view is fixed at 65 whatever the base value is. ResetCamera restores the
		// saved value.
		Camera.main.fieldOfView				= 65.0f;
	}
	
	public void					ResetCamera()
	{
		Camera.main.transform.position		= _CameraPos;
		Camera.main.transform.rotation		= _CameraRot;
		Camera.main.fieldOfView				= _BaseFOV;
	}

	public InGameController			GetInGameController()
	{
		return (_InGameController);
	}
	
	public InGameBackGround			GetInGameBackGround()
	{
		return (_InGameBackGround);
	}

	public GameMode					GetGameMode()
	{
		return (_GameMode);
	}
	
	public CharacterMemoryPoolGroup	GetCharacterMemoryPoolGroup()
	{
		return (_CharacterMemoryPoolGroup);
	}

	public CharacterColorVariable	GetCharacterColorVariable()
	{
		return (_CharacterColorVariable);
	}
}
