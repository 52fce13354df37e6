/*
 * Keeps the list of live enemy characters and their groups for the in-game scene, and drives them
 * every frame. Enemy blocks are taken from the scene's character pool, initialised from wave data
 * and placed in rows behind the block's first row. A timer then runs for the time the block needs
 * to cover the popup lines and asks `_GameMode` for the next block when it ends. Each Update first
 * applies removals queued by `RemoveCharacter` or `RemoveCharacterAll`, then updates enemies and
 * groups and tests each enemy against the player. Skills, trap falls and the strike bonus all work
 * on the same enemy list.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class EnemyManager
{
	/// <summary>
	/// Enemies currently in play, walked by Update and most queries. Removals are queued in
	/// `_RemoveCharacter_EnemyList` instead of being made here, because changing this list during a
	/// foreach over it would throw.
	/// </summary>
	private      List<Character_Enemy>         _Character_EnemyList              = new List<Character_Enemy>();                          
	/// <summary>
	/// Pending removals. Only `UpdateRemove` drains this list, and only while the InGame scene is
	/// current, so entries wait until then.
	/// </summary>
	private      List<Character>               _RemoveCharacter_EnemyList        = new List<Character>();                          
	/// <summary>
	/// Groups that get an Update each frame. A group is dropped from this list when `IsRenameEnemy`
	/// returns false after one of its characters is removed.
	/// </summary>
	private      List<EnemyGroup>              _EnemyGroupList                   = new List<EnemyGroup>();
	private      GameMode                      _GameMode;
	/// <summary>
	/// `_Index_Y` of the block's first row. Each enemy's row order is its `_Index_Y` minus this
	/// value, which sets both its z offset and its jump start.
	/// </summary>
	private      int                           _CreateStartOrder                 = 0;
	/// <summary>
	/// Count of enemies that have started their player attack. It is raised in
	/// `CheckCollisionPlayer` and lowered only through `DecreaseShouldPlayerAttack`.
	/// </summary>
	private      int                           _NumShouldPlayerAttack            = 0;
	/// <summary>
	/// Drives the delay after `OnMeteo_Entire`. It advances by unscaled deltaTime, so the enemy
	/// speed setting does not change it.
	/// </summary>
	private      Transformer_Scalar            _Timer_EntireAttack               = new Transformer_Scalar(0.0f);
	private      Transformer_Scalar            _Timer_NextEnemyBlockAppear       = new Transformer_Scalar(0.0f);
	/// <summary>
	/// Enemy speed from the last non-empty block. An empty block reuses it to time the next one.
	/// </summary>
	private      float                         _PrevEnemySpeed                   = 100.0f;
	/// <summary>
	/// Rebuilt on each `OnCheckEnemyDieTrapBox` call and read by `showExclamationMark`, so the mark
	/// and the fall act on the same enemies.
	/// </summary>
	private      List<Character_Enemy>         _FallingEnemy;



	public                          EnemyManager()
	{

	}
	
	private void UpdateRemove()
	{
#region 게임씬 지우기)


		
		if(AppInstance.Instance._SceneManager._eCurrSceneType == eSceneType.eSceneType_InGame)
		{
			InGame inGame = AppInstance.Instance._SceneManager.GetScene_InGame();
			if(inGame != null)
			{
				CharacterMemoryPoolGroup charMemoryPoolGroup = AppInstance.Instance._SceneManager.GetScene_InGame().GetCharacterMemoryPoolGroup();
				// Each queued enemy is matched by reference in the active list. A queued entry
				// with no match, such as a second copy of the same enemy, does nothing.
				foreach(Character_Enemy charEnemy_Remove in _RemoveCharacter_EnemyList)
				{
					foreach(Character_Enemy charEnemy_Char in _Character_EnemyList)
					{
						if(charEnemy_Remove == charEnemy_Char)
						{
							EnemyGroup enemyGroup = charEnemy_Char.GetEnemyGroup();
							if(enemyGroup != null)
							{
								// The enemy leaves its group first, so `IsRenameEnemy` is asked
								// about the group without it.
								enemyGroup.RemoveCharacter(charEnemy_Char);
								if(enemyGroup.IsRenameEnemy() == false)
								{
									_EnemyGroupList.Remove(enemyGroup);
								}
							}
							
							if(charEnemy_Char != null)
							{
								// The object goes back to the pool under its enemy data ID and is
								// hidden. A later spawn can then reuse it.
								charMemoryPoolGroup.SetInActiveGameObject_Enemy(charEnemy_Char.GetEnemyDataInfo()._ID, charEnemy_Char);
								charEnemy_Char.SetVisible(false);
								charEnemy_Char.OnResetEffect_Attack();
								_Character_EnemyList.Remove(charEnemy_Char);
							}

							// Stops the inner foreach right after `_Character_EnemyList` was
							// modified. Going on with that enumeration would throw.
							break;
						}
					}
				}
				
				// Cleared only inside the InGame branch. In other scenes the queue keeps its
				// entries.
				_RemoveCharacter_EnemyList.Clear();
			}
		}

#endregion

	}
	


	public void Update()
	{
#region 삭제목록 삭제.

		// Removals run before any enemy updates. This way no enemy queued in the last frame is
		// updated or hit-tested again.
		UpdateRemove();


#endregion		


		// The block timer runs on enemy-scaled time. With `_GameProcessSpeed_Enemy` at 2, a
		// block's wait ends in half the real time.
		float fTimeChange = Time.deltaTime * GameInfo._GameProcessSpeed_Enemy;
		_Timer_NextEnemyBlockAppear.Update(fTimeChange);
		_Timer_EntireAttack.Update(Time.deltaTime);



#region Action
		Character_Player character_Player = AppInstance.Instance._CharacterManager.GetCharacter_Player();
		foreach(Character_Enemy charEnemy in _Character_EnemyList)
		{
			charEnemy.Update();

			// When the game is over or in unbeatable mode, enemies still update but cannot hit the
			// player.
			if(false == GameInfo._IsGameOver && false == GameDefine._InGame_UnBeatableMode)
			{
				CheckCollisionPlayer(character_Player, charEnemy);
			}
		}

		foreach(EnemyGroup enemyGroup in _EnemyGroupList)
		{
			enemyGroup.Update();
		}

#endregion



	}

	public void SetGameMode(GameMode gameMode)
	{
		_GameMode = gameMode;
	}


	public void AddEnemyGroup(EnemyGroup enemyGroup)
	{
		_EnemyGroupList.Add(enemyGroup);
	}
	
	private void  CheckCollisionPlayer(Character_Player Player, Character_Enemy Enemy)
	{
		// No hit is tested if either side is missing, the player is already in the GameOver
		// pattern, or the enemy is dying.
		if(Player == null ||
		   Player.GetAction_Pattern().GetActionPatternType() == eActionPatternType.eActionPattern_GameOver ||
		   Enemy == null || Enemy.GetAction_Pattern() == null || 
		   Enemy.GetAction_Pattern().GetActionPatternType() == eActionPatternType.eActionPattern_Die)
		{
			return;
		}
		
		Vector3		vPlayerPos			= Player.GetPosition();
		float		fPlayerRadius		= Player.GetRadius();
		Vector3		vEnemyPos			= Enemy.GetPosition();
		float		fEnemyRadius		= Enemy.GetRadius();
		float		fDistance			= Vector3.Distance(vPlayerPos, vEnemyPos);
		// A hit needs the centres to be within the sum of the radii and the enemy to be at or
		// below the player's z. Radii 3 and 2 hit at distance 4.5 but not at 5.5.
		if(fDistance <= (fPlayerRadius + fEnemyRadius) && vPlayerPos.z >= vEnemyPos.z)
		{
			// An enemy already in its PlayerAttack pattern is skipped. The same enemy is therefore
			// not counted in `_NumShouldPlayerAttack` again.
			if(Enemy.GetAction_Pattern().GetActionPatternType() != eActionPatternType.eActionPattern_PlayerAttack)
			{
				((Action_Pattern_Enemy)Enemy.GetAction_Pattern()).OnAnimPlay_PlayerAttack();
				int iPrevHp = Player.CurrHP;
				
				Vector3 vCollisionDir = vPlayerPos - vEnemyPos;
				
				// The direction points from the enemy to the player, so the enemy turns to face
				// the player it hits.
				Quaternion quatRot = Quaternion.LookRotation(vCollisionDir);
				Enemy.SetRotation(quatRot);
				Enemy.SetShouldPlayerAttack(true);
				
				// 공격의 여파로 인해 이동을 정지시킨다.
				InGameController inGameController = AppInstance.Instance._SceneManager.GetScene_InGame().GetInGameController();
				inGameController.SetStopMove(true);
				
				_NumShouldPlayerAttack++;
				
				// 피격시 공 숨김.
				{
					inGameController.SetBallHide();
				}

			}
		}
	}
	
	public  int                     GetNumShouldPlayerAttack()
	{
		return _NumShouldPlayerAttack;
	}
	public void                     DecreaseShouldPlayerAttack()
	{
		_NumShouldPlayerAttack--;
	}

	/// <summary>
	/// Spawns one block. Entries whose enemy ID has no data row, or whose pooled object lacks a
	/// game object or data, are skipped. The timer is restarted even when every entry was skipped.
	/// </summary>
	public void CreateCharacter_NextBlock(List<WaveEnemyInfo> WaveEnemyInfoList, int CreateStartOrder)
	{
		_CreateStartOrder = CreateStartOrder;

		List<Character> characterList = new List<Character>();
		CharacterMemoryPoolGroup charMemoryPoolGroup = AppInstance.Instance._SceneManager.GetScene_InGame().GetCharacterMemoryPoolGroup();

		foreach(WaveEnemyInfo waveEnemyInfo in WaveEnemyInfoList)
		{
			WavePatternAttribute wavePatternAttri = waveEnemyInfo._EnemyGroup.GetWavePatternAttribute();
			ExcelData_EnemyDataInfo enemyDataInfo_Temp = ExcelDataManager.Instance.GetExcelData<ExcelData_EnemyData>().FindItem(waveEnemyInfo._EnemyID);
			if(enemyDataInfo_Temp != null)
			{
				Character_Enemy charEnemy = charMemoryPoolGroup.GetInActiveGameObject_Enemy(enemyDataInfo_Temp._ID);
				if(charEnemy.GetCharacterGameObject() != null && charEnemy.GetEnemyDataInfo() != null)
				{
					charEnemy.Initialize(waveEnemyInfo, wavePatternAttri._MoveSpeed, wavePatternAttri._AttackValue, wavePatternAttri._StaminaValue);
					characterList.Add(charEnemy);
				}
			}
		}
		
		OnComplete_CreateCharacter_Enemy(characterList);
		
	}
	/// <summary>
	/// Spawns a single enemy. `_CreateStartOrder` is left as it is, so its row order is measured
	/// from the current block's first row. The block timer is restarted only when the pooled object
	/// is valid.
	/// </summary>
	public void CreateCharacter_SeveralBlock(WaveEnemyInfo waveEnemyInfo)
	{
		List<Character> characterList = new List<Character>();
		WavePatternAttribute wavePatternAttri = waveEnemyInfo._EnemyGroup.GetWavePatternAttribute();
		ExcelData_EnemyDataInfo enemyDataInfo_Temp = ExcelDataManager.Instance.GetExcelData<ExcelData_EnemyData>().FindItem(waveEnemyInfo._EnemyID);
		CharacterMemoryPoolGroup	charMemoryPoolGroup = AppInstance.Instance._SceneManager.GetScene_InGame().GetCharacterMemoryPoolGroup();
		Character_Enemy charEnemy = charMemoryPoolGroup.GetInActiveGameObject_Enemy(enemyDataInfo_Temp._ID);
		if(charEnemy.GetCharacterGameObject() != null && charEnemy.GetEnemyDataInfo() != null)
		{
			charEnemy.Initialize(waveEnemyInfo, wavePatternAttri._MoveSpeed, wavePatternAttri._AttackValue, wavePatternAttri._StaminaValue);
			characterList.Add(charEnemy);
			OnComplete_CreateCharacter_Enemy(characterList);
		}
	}


	public void OnComplete_CreateCharacter_Enemy(List<Character> listCharacter)
	{
#region 오브젝트 생성된 후 초기화
		OnComplete_CreateEnemy(listCharacter);
#endregion
		
#region 생성 타이머 초기화.
		// The wait equals interval times popup line count divided by the first enemy's speed. With
		// interval 10, 5 lines and speed 25 the timer event gets 2.
		float fTotalFlyDistance = 0.0f;
		if(listCharacter.Count != 0)
		{
			Character_Enemy	charEnemy = listCharacter[0] as Character_Enemy;
			fTotalFlyDistance = ((GameDefine._EnemyInterval * GameDefine._EnemyPopupLineCount) / charEnemy.GetSpeed());
			_PrevEnemySpeed = charEnemy.GetSpeed();
		}
		else
		{
			fTotalFlyDistance =((GameDefine._EnemyInterval * GameDefine._EnemyPopupLineCount) / _PrevEnemySpeed);
		}
		
		// Callbacks and events are cleared and the timer stopped before the new event is added. A
		// new block therefore restarts the wait instead of queuing a second one.
		_Timer_NextEnemyBlockAppear.OnResetCallback();
		_Timer_NextEnemyBlockAppear.OnResetEvent();
		_Timer_NextEnemyBlockAppear.OnStop();
		
		TransformerEvent_Scalar transEvent_Scalar = null;
		transEvent_Scalar = new TransformerEvent_Scalar(fTotalFlyDistance, 0.0f);
		
		_Timer_NextEnemyBlockAppear.AddEvent(transEvent_Scalar);
		_Timer_NextEnemyBlockAppear.SetCallback(null, OnDone_NextEnemyBlockAppear);

		_Timer_NextEnemyBlockAppear.OnPlay();

#endregion
	}
	public void OnDone_NextEnemyBlockAppear(TransformerEvent eventValue)
	{
		// Hands control back to the game mode when a block's wait ends. `SetGameMode` must have
		// been called before the first block is created.
		_GameMode.OnWaveNextBlockObjectCreateComplete();
	}
	/// <summary>
	/// Makes each new enemy visible and links it to its group both ways, then places it and starts
	/// its entry jump. Only after this does the enemy appear in `_Character_EnemyList`.
	/// </summary>
	public void OnComplete_CreateEnemy(List<Character> listCharacter)
	{
		foreach(Character characterTemp in listCharacter)
		{
			Character_Enemy charEnemy = characterTemp as Character_Enemy;
			WaveEnemyInfo waveEnemyInfo = charEnemy.GetWaveEnemyInfo();
			WavePatternInfo wavePatternInfo = waveEnemyInfo._WaveEnemyGroup.GetWavePatternInfo();

			charEnemy.SetVisible(true);
			charEnemy.OnChangeMaterial();
 			charEnemy.SetScale(GameDefine._EnemyStartJumpStartScale);

			EnemyGroup enemyGroup = charEnemy.GetWaveEnemyInfo()._EnemyGroup;
			charEnemy.SetEnemyGroup(enemyGroup);
			enemyGroup.AddCharacter(charEnemy);
			_Character_EnemyList.Add(charEnemy);

			InGameBackGround_Normal	inGameBackGround = AppInstance.Instance._SceneManager.GetScene_InGame().GetInGameBackGround() as InGameBackGround_Normal;
			Vector3	vInGameBackGroundMax = AppInstance.Instance._SceneManager.GetScene_InGame().GetInGameBackGround().GetMax();

#region 웨이브패턴에 따른 적의 크기에 의해 위치 결정.		
			
			//한칸짜리는 Left부터 순서대로 배치.
			if(1 == waveEnemyInfo._Size_X)
			{
				Vector3 vSetPos = inGameBackGround.GetEnemyCharacterStartPos(wavePatternInfo.GetSize_X(), waveEnemyInfo._Index_X);
				// Each row after the block's first moves the enemy 10 further down z. With
				// `_Index_Y` 7 and a start order of 5, z drops by 20.
				int iOrder = waveEnemyInfo._Index_Y - _CreateStartOrder;			
				vSetPos.z -= iOrder * 10;
				charEnemy.SetPosition(vSetPos);
			
				
				// The target keeps the start x and y and takes its z from the background's end
				// line, so the enemy moves straight along z.
				Vector3 vArrviePos = new Vector3(vSetPos.x, vSetPos.y, inGameBackGround.GetEnemyEndLineInterval());
				((Action_Pattern_Enemy)charEnemy.GetAction_Pattern()).SetArrivePos(vArrviePos);
			}
			//몇칸짜리는 높이가 넓이나 높이에 따라 배치.
			else
			{
				Vector3 vSetPos_Left = inGameBackGround.GetEnemyCharacterStartPos(wavePatternInfo.GetSize_X(), waveEnemyInfo._Index_X);

				// The right edge is the column `_Size_X` - 1 below `_Index_X`. The enemy is
				// centred on x halfway between that column's start position and the one at
				// `_Index_X`.
				Vector3 vSetPos_Right = inGameBackGround.GetEnemyCharacterStartPos(wavePatternInfo.GetSize_X(), (waveEnemyInfo._Index_X - (waveEnemyInfo._Size_X - 1)));


				int iOrder = waveEnemyInfo._Index_Y - _CreateStartOrder;
				Vector3 vSetPos = new Vector3(vSetPos_Left.x + ((vSetPos_Right.x - vSetPos_Left.x) * 0.5f), vSetPos_Left.y ,vSetPos_Left.z);
				// Taller enemies move a further 5 per extra row. With `_Size_Y` 3 and row order 1,
				// z drops by 10 + 10 = 20.
				vSetPos.z -= ((iOrder * 10) +  (waveEnemyInfo._Size_Y - 1) * 5);


				charEnemy.SetPosition(vSetPos);
				
				
				Vector3 vArrviePos = new Vector3(vSetPos.x, vSetPos.y, inGameBackGround.GetEnemyEndLineInterval());
				((Action_Pattern_Enemy)charEnemy.GetAction_Pattern()).SetArrivePos(vArrviePos);
			}
			
#endregion

			((Action_Pattern_Enemy)charEnemy.GetAction_Pattern()).OnAnimPlay_StartJump();
			((Action_Pattern_Enemy)charEnemy.GetAction_Pattern()).OnStartJump(waveEnemyInfo._Index_Y - _CreateStartOrder);

		}

	}

	/// <summary>
	/// Stops both timers. Only the entire-attack timer also loses its event and callback. The block
	/// timer keeps them until a new block resets it.
	/// </summary>
	public void OnGameOver()
	{
		_Timer_EntireAttack.OnStop();			
		_Timer_EntireAttack.OnResetEvent();
		_Timer_EntireAttack.OnResetCallback();
		_Timer_NextEnemyBlockAppear.OnStop();

	}
	#region InGame Control Method
	/// <summary>
	/// Empties all lists without returning enemies to the pool, then stops the timers as on game
	/// over.
	/// </summary>
	public void			        InGameOut()
	{
		_Character_EnemyList.Clear();
		_RemoveCharacter_EnemyList.Clear();
		_EnemyGroupList.Clear();

		OnGameOver();
	}
	public void				    RemoveCharacter(Character character)
	{
		_RemoveCharacter_EnemyList.Add(character);
	}
	public void				    RemoveCharacterAll()
	{
		foreach(Character_Enemy charEnemy in _Character_EnemyList)
		{
			_RemoveCharacter_EnemyList.Add(charEnemy);
		}
	}
	public int			        GetNumCharacter_Visible()
	{
		int iNum = 0;
		foreach(Character_Enemy charEnemy in _Character_EnemyList)
		{
			if(charEnemy.IsVisible())
			{
				iNum++;
			}
		}

		return iNum;
	}
	/// <summary>
	/// Index counts visible enemies only, in list order. With visibility [yes, no, yes], Index 1
	/// returns the third enemy. An index past the last visible enemy returns null.
	/// </summary>
	public Character_Enemy	    GetCharacter_Visible(int Index)
	{
		int iNum = 0;
		foreach(Character_Enemy charEnemy in _Character_EnemyList)
		{
			if(charEnemy.IsVisible() == true && Index == iNum)
			{
				return charEnemy;
			}
			
			if(charEnemy.IsVisible())
			{
				iNum++;
			}
		}

		return null;
	}
	public void                 OnWin()
	{
		foreach(Character_Enemy charEnemy in _Character_EnemyList)
		{
			if(charEnemy.IsVisible())
			{
				charEnemy.OnWin();
			}
		}
		
		// 존재하는 대형 장판.
		_Timer_EntireAttack.OnStop();
	}
	/// <summary>
	/// Looks for another living enemy in the same `_Index_X` column that overlaps this one along z.
	/// The first match in list order is returned, not the closest one.
	/// </summary>
	public Character_Enemy      GetCharacter_FrontEnemy(Character character)
	{
		Character_Enemy charEnemy = character as Character_Enemy;
		int iIndex_X = charEnemy.GetWaveEnemyInfo()._Index_X;

		float fFrontPos_Z;
		float fFrontPos_Radius;
		float fBackPos_Z;
		float fBackPos_Radius;

		Vector3 vPos = charEnemy.GetPosition();
		fFrontPos_Z = vPos.z;
		fFrontPos_Radius =  charEnemy.GetRadius();

		foreach(Character_Enemy charEnemy_front in _Character_EnemyList)
		{
			if(charEnemy_front.GetWaveEnemyInfo()._Index_X == iIndex_X &&  
			   character != charEnemy_front &&
			   charEnemy_front.GetAction_Pattern().GetActionPatternType() != eActionPatternType.eActionPattern_Die)
			{
				Vector3 vPos_Back = charEnemy_front.GetPosition();
				fBackPos_Z = vPos_Back.z;
				fBackPos_Radius = charEnemy_front.GetRadius();
				//충돌체크.
				if(fFrontPos_Z + fFrontPos_Radius * 0.5f >= fBackPos_Z - fBackPos_Radius * 0.15f &&
				   fFrontPos_Z + fFrontPos_Radius * 0.5f <= fBackPos_Z + fBackPos_Radius * 0.85f)
				{
					return charEnemy_front;
				}
			}
		}
		return null;
	}
	public Character_Enemy		 	GetNearestEnemy(Vector3 vStandardPos, float AttackLength)
	{
		Character_Enemy charEnemyRet = null;
		// Starting value for the search, so any enemy within `AttackLength` replaces it. With the
		// strict comparison, the first of two equally distant enemies wins.
		float fMinLength = 100000.0f;
		if(GameInfo._IsGameOver == false)
		{
			foreach(Character_Enemy charEnemy in _Character_EnemyList)
			{
				if(charEnemy.IsVisible() == true && 
				   charEnemy.GetCharacterGameObject() != null && 
				   charEnemy.GetAction_Pattern().GetActionPatternType() != eActionPatternType.eActionPattern_Die)
				{
					float fLength = Vector3.Distance(vStandardPos, charEnemy.GetPosition());
					if(fLength <= AttackLength && fLength < fMinLength)
					{
						fMinLength = fLength;
						charEnemyRet = charEnemy;
					}
				}
			}
			
		}
		
		return charEnemyRet;
	}
	#endregion
	
	#region 스킬
	public void					OnMeteo_Entire()
	{
		// Unity's int Range leaves out the upper bound, so 5 to 9 enemies may skip.
		int iNumEviston = UnityEngine.Random.Range(5, 10);

		foreach(Character_Enemy charEnemy in _Character_EnemyList)
		{
			if(charEnemy.IsVisible())
			{
				int iNum = UnityEngine.Random.Range(0, 100);
				bool bEvisionSkip = false;

				// 회피한다.
				if(iNumEviston != 0)
				{
					if(charEnemy.GetModelFileName() == "Ene01" || charEnemy.GetModelFileName() == "Ene02")
					{
						bEvisionSkip = true;
						iNumEviston--;
					}
				}

				charEnemy.SetCurrHP_FlyingRandom(0, bEvisionSkip, iNumEviston + 1);
			}
		}
		// 존재하는 대형 장판.
		// 한번만 나타난다.
		_Timer_EntireAttack.OnResetCallback();
		_Timer_EntireAttack.OnResetEvent();
		_Timer_EntireAttack.OnStop();
		TransformerEvent_Scalar transEvent_Scalar = null;
		// After the meteor hits, a single 2.0 event runs on the entire-attack timer.
		// `OnDone_EntireAttack` then resumes play.
		transEvent_Scalar = new TransformerEvent_Scalar(2.0f, 0.0f);
		_Timer_EntireAttack.AddEvent(transEvent_Scalar);
		_Timer_EntireAttack.SetCallback(null, OnDone_EntireAttack);
		_Timer_EntireAttack.OnPlay();
		
		
		
	}
	public void OnDone_EntireAttack(TransformerEvent eventValue)
	{
		// The continue call is made only if the player is still in the InGame scene when the timer
		// ends.
		if(AppInstance.Instance._SceneManager._eCurrSceneType == eSceneType.eSceneType_InGame)
		{
			AppInstance.Instance._CharacterManager.OnInGameContinue();
		}
	}
	
	public void ResetAnimSpeed()
	{
		foreach(Character_Enemy charEnemy in _Character_EnemyList)
		{
			if(charEnemy.IsVisible() == true)
			{
				charEnemy.SetCurrentAnimSpeed(GameInfo._GameProcessSpeed_Enemy);
			}
		}
	}
	#endregion
	
	
	#region 유닛데이터
	/// <summary>
	/// Maps each class type to its enemy subclass built from the data row. A type with no case
	/// returns null.
	/// </summary>
	private Character_Enemy		CreateCharacterClass(eEnemyClassType classType, ExcelData_EnemyDataInfo EnemyDataInfo)
	{
		Character_Enemy charEnemy = null;
		switch(classType)
		{
		case eEnemyClassType.Base:
			charEnemy = new Character_Enemy_Base(EnemyDataInfo);
			break;
		case eEnemyClassType.Long:
			charEnemy = new Character_Enemy_Long(EnemyDataInfo);
			break;
		case eEnemyClassType.Ninja:
			charEnemy = new Character_Enemy_Ninja(EnemyDataInfo);
			break;
		case eEnemyClassType.Defence:
			charEnemy = new Character_Enemy_Defence(EnemyDataInfo);
			break;
		case eEnemyClassType.Goalkeeper:
			charEnemy = new Character_Enemy_Goalkeeper(EnemyDataInfo);
			break;
			
		}
		
		return charEnemy;
	}
	#endregion

	public void OnInGameContinue()
	{
	}


	/// <summary>
	/// Coroutine: the class is no MonoBehaviour, so a component must start it with StartCoroutine.
	/// It picks the enemies on the trap, marks them, waits 0.5 seconds of scaled time and then
	/// drops them.
	/// </summary>
	public IEnumerator OnCheckEnemyDieTrapBox()
	{
		_FallingEnemy = new List<Character_Enemy>();
		//// 트랩과 적의 충돌체크 하기
		foreach(Character_Enemy character in _Character_EnemyList)
		{
			if(character.IsVisible() == false)
			{
				continue;
			}
			
			// Dying enemies are skipped, as are those whose previous pattern was Die or None.
			if(character.GetAction_Pattern().GetActionPatternType() == eActionPatternType.eActionPattern_Die
			    || character.GetAction_Pattern().GetPrevActionPattern() == eActionPatternType.eActionPattern_Die
			    || character.GetAction_Pattern().GetPrevActionPattern() == eActionPatternType.eActionPattern_None)
			{
				continue;
			}
			
			Character_Trap trap = AppInstance.Instance._CharacterManager.GetCharacter_Trap();
			Vector3 enemyPos = character.GetCharacterGameObject().transform.position;
			// 트랩 MinFallRound와 MaxFallRound사이에 적이 있는지
			if(trap.GetMax_FallRound().z >= enemyPos.z)
			{
				if(trap.GetMin_FallRound().z <= enemyPos.z)
				{
					_FallingEnemy.Add(character);
				}
			}
		}
		
		showExclamationMark();
		yield return new WaitForSeconds(0.5f);
		
		// The list was fixed before the wait. An enemy that changed state during the 0.5 seconds
		// still gets `OnFallingDown`.
		foreach(Character_Enemy dieEnemy in _FallingEnemy)
		{
			// 떨어지는 효과 주기
			((Action_Pattern_Enemy)dieEnemy.GetAction_Pattern()).OnFallingDown();
		}
		
		yield break;
	}
	
	
	private void showExclamationMark()
	{
		foreach(Character_Enemy character in _FallingEnemy)
		{
			Vector3 exclamationWorldPos = character.GetPosition();
			// The mark sits the character's height plus 10 above its position. It is projected
			// through the main camera's viewport into the UI camera's world space, and z is then
			// set to 0.
			exclamationWorldPos.y = exclamationWorldPos.y + character.GetHeight() + 10.0f;
			
			Vector3 exclamationViewPos = Camera.main.WorldToViewportPoint(exclamationWorldPos);
			Vector3 exclamationMarkPos = AppInstance.Instance._GUI_Manager.GetUIRootCamera().ViewportToWorldPoint(exclamationViewPos);
			exclamationMarkPos.z=0;
			
			// The prefab is loaded and instantiated once per falling enemy.
			GameObject uiOjb = Resources.Load("GUI/Prefabs/ExclamationMark") as GameObject;
			GameObject result = (GameObject)UnityEngine.Object.Instantiate(uiOjb);
			if(null != result)
			{
				// The mark is parented under the "Camera" child of "UI Root(Clone)", then its
				// local rotation and scale are reset.
				GameObject eventSystemCamera = GameObject.Find("UI Root(Clone)").transform.FindChild("Camera").gameObject;
				result.transform.parent = eventSystemCamera.transform;
				result.transform.position = exclamationMarkPos;
				result.transform.localRotation = Quaternion.identity;
				result.transform.localScale = Vector3.one;
			}
		}
	}
	
	public void OnEnemyDie(Character_Enemy character, bool IsStoneDie)
	{
		bool bComboOK = false;
		
		// A strike is scored only when no visible enemy outside the Die pattern is left in the
		// list.
		foreach(Character_Enemy charEnemy in _Character_EnemyList)
		{
			if(charEnemy.IsVisible() == true && charEnemy.GetAction_Pattern().GetActionPatternType() != eActionPatternType.eActionPattern_Die)
			{
				bComboOK = true;
			}
		}
		
		if(!bComboOK)
		{
			// `_strikeCount` is raised before the multiply. With `_strikePoint` 100 and a count
			// that becomes 3, the bonus is 300.
			int iPlusScore = GameInfo._strikePoint * (++GameInfo._strikeCount);
			GameInfo._strikeScore = iPlusScore;
			GameInfo._continueStrikeCnt++;
			
			GUI_InGame inGame = AppInstance.Instance._GUI_Manager.GetScript<GUI_InGame>(eGUIPanel_OnlyOne.InGame);

			if(inGame != null)
			{
				inGame.SetStrike(GameInfo._continueStrikeCnt);
			}
			
			InGame inGame_Temp = AppInstance.Instance._SceneManager.GetScene_InGame();
			if(inGame_Temp != null)
			{
				inGame_Temp.GetGameMode().SetBonusScore(iPlusScore);
			}
		}
	}
}
