/*
 * Owns the player character and one trap character and drives their creation. Each Create method
 * destroys any earlier instance, sets the model name, starts loading and waits through
 * Character.CheckLoadCompleteProcess. The callback then places the character, starts its idle
 * action and reports that bundle as loaded to the in-game scene, but only if the in-game scene is
 * current when loading ends. Update forwards the frame to the player only.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterManager
{
	private Character_Player			_Character_Player = null ;
	private Character_Trap				_Character_Trap = null ;
	
	public CharacterManager()
	{
	}

	public void Update()
	{
		if(_Character_Player != null)
		{
			_Character_Player.Update() ;
		}
	}

	public void CreateCharacter_Player()
	{
		ExcelData_HeroData excelData_HeroData = ExcelDataManager.Instance.GetExcelData<ExcelData_HeroData>() ;
		// The selected slot id counts from 1, so slot 1 reads charlist[0].
		uint charIndex = AppInstance.Instance._MyInfo.UserInfo.charlist[(int)AppInstance.Instance._MyInfo.UserInfo.selectslotid - 1].charindex ;
		ExcelData_HeroDataInfo excelData_HeroDataInfo = excelData_HeroData.FindItem(charIndex) ;
		
		if(excelData_HeroDataInfo != null)
		{
			if(_Character_Player != null)
			{
				_Character_Player.OnDestroy() ;
				_Character_Player = null ;
			}
			
			_Character_Player = new Character_Player(excelData_HeroDataInfo, excelData_HeroDataInfo._LinkItemID) ;
			ExcelData_ResourceData excelData_ResourceData = ExcelDataManager.Instance.GetExcelData<ExcelData_ResourceData>() ;
			ExcelData_ResourceDataInfo excelData_ResourceDataInfo = excelData_ResourceData.FindResourceDataInfo(excelData_HeroDataInfo._ResourceID);
			// The model name must be set before CreateCharacterProcess, because the load callback
			// builds the model from it.
			_Character_Player.SetModelFileName(excelData_ResourceDataInfo._FileName) ;
	
			List<Character> listCharacter = new List<Character>();
			listCharacter.Add(_Character_Player.CreateCharacterProcess()) ;
			
			Character.CheckLoadCompleteProcess(listCharacter, OnComplete_CreatePlayer) ;
		}
	}

	public void OnComplete_CreatePlayer(List<Character> listCharacter)
	{
		if(AppInstance.Instance._SceneManager._eCurrSceneType == eSceneType.eSceneType_InGame)
		{
			Vector3 vStartPos = AppInstance.Instance._SceneManager.GetScene_InGame().GetInGameBackGround().GetPlayerStartPos() ;
			_Character_Player.SetPosition(vStartPos) ;
			((Action_Pattern_Player)_Character_Player.GetAction_Pattern()).OnAnimPlay_Idle() ;
			AppInstance.Instance._SceneManager.GetScene_InGame().LoadingComplete_AssetBundle(eInGameStartAssetBundleType.eInGameStartAssetBundle_Player) ;
		}
	}
	
	/// <summary>
	/// Moves the player back to the start only in the in-game scene, but restarts its idle action
	/// in any scene.
	/// </summary>
	public	void ResetCharacterPos_Player()
	{
		if(AppInstance.Instance._SceneManager._eCurrSceneType == eSceneType.eSceneType_InGame)
		{
			Vector3 vStartPos = AppInstance.Instance._SceneManager.GetScene_InGame().GetInGameBackGround().GetPlayerStartPos() ;
			_Character_Player.SetPosition(vStartPos) ;
		}
		((Action_Pattern_Player)_Character_Player.GetAction_Pattern()).OnAnimPlay_Idle() ;
	}
	
	public void CreateCharacter_Trap()
	{
		if(_Character_Trap != null)
		{
			_Character_Trap.OnDestroy() ;
			_Character_Trap = null ;
		}
		
		_Character_Trap = new Character_Trap() ;
		_Character_Trap.SetModelFileName("Trap") ;
		_Character_Trap.SetResourceID(1001013005) ;
		List<Character> listCharacter = new List<Character>();
		listCharacter.Add(_Character_Trap.CreateCharacterProcess()) ;
		
		Character.CheckLoadCompleteProcess(listCharacter, OnComplete_CreateTrap) ;
	}

	public void OnComplete_CreateTrap(List<Character> listCharacter)
	{
		if(AppInstance.Instance._SceneManager._eCurrSceneType == eSceneType.eSceneType_InGame)
		{
			// Uses the origin's x and z, with y taken from the terrain by SetPosition.
			_Character_Trap.SetPosition(new Vector3(0.0f, 0.0f, 0.0f)) ;
			((Action_Pattern_Trap)_Character_Trap.GetAction_Pattern()).OnAnimPlay_Idle() ;
			AppInstance.Instance._SceneManager.GetScene_InGame().LoadingComplete_AssetBundle(eInGameStartAssetBundleType.eInGameStartAssetBundle_Trap) ;
		}
	}
	
	/// <summary>
	/// Sets the playing clip's speed directly to the player game speed; the end time that AnimPlay
	/// queued stays as it was.
	/// </summary>
	public	void ResetAnimSpeed()
	{
		if(_Character_Player != null)
		{
			_Character_Player.SetCurrentAnimSpeed(GameInfo._GameProcessSpeed_Player) ;
		}
	}
	
	/// <summary>
	/// Destroys only the player; the trap is not touched here.
	/// </summary>
	public	void RemoveAll()
	{
		if(_Character_Player != null)
		{
			_Character_Player.OnDestroy() ;
			_Character_Player = null;
		}
	}
	
	public	Character_Player GetCharacter_Player()
	{
		return _Character_Player;
	}
	public	Character_Trap GetCharacter_Trap()
	{
		return _Character_Trap ;
	}
	
	/// <summary>
	/// Recentres the player, restarts the game-start action if the player's pattern is in the
	/// game-over state, then calls OnPlay on the controller's Player_Around object.
	/// </summary>
	public	void OnInGameContinue()
	{
		_Character_Player.SetCharacterCenterPos() ;
		
		if(((Action_Pattern_Player)_Character_Player.GetAction_Pattern()).GetActionPatternType()==eActionPatternType.eActionPattern_GameOver)
		{
			((Action_Pattern_Player)_Character_Player.GetAction_Pattern()).OnAnimPlay_GameStart() ;
		}
		
		InGameController_Normal inGameController = (InGameController_Normal)AppInstance.Instance._SceneManager.GetScene_InGame().GetInGameController() ;
		if(inGameController != null)
		{
			inGameController.GetPlayer_Around().OnPlay() ;
		}
	}
}
