/*
 * Applies a one-time change, chosen by the effect data's apply type, when the event is
 * constructed, and undoes some of those changes in OnEraseEffect. Each handler runs a current or
 * base value through Helper.Calculation_Excel_Effect. HP, spin gauge, stone count and combo
 * increase use the result directly. Spin point, spin time and attack store only the difference as
 * a bonus field on the player, which erasing sets to zero. Body size starts a GameEvent_BodySize
 * animation, and erasing starts one back to scale 1. Speed is set from each enemy's origin speed
 * and restored to it on erase.
 */
using UnityEngine;

public class GameEvent_GameEffect_Value_Change : GameEvent_GameEffect
{
	public GameEvent_GameEffect_Value_Change( Character character, ExcelData_EffectDataInfo EffectDataInfo )
	{
		_eGameEventType = eGameEventType.eGameEvent_Value_Change;

		_Character_Agent = character;
		_ExcelData_EffectDataInfo = EffectDataInfo;

		// Apply types without a case here change nothing.
		switch( _ExcelData_EffectDataInfo._eGameEffectCalcuResultType )
		{
		case eGameEffectApplyType.HP:
			OnActive_GameEffect_HP();
			break;
		case eGameEffectApplyType.Max_HP:
			OnActive_GameEffect_MAXHP();
			break;
		case eGameEffectApplyType.BodySize:
			OnActive_GameEffect_BodySize();
			break;
		case eGameEffectApplyType.SpinValue:
			OnActive_GameEffect_SpinValue();
			break;
		case eGameEffectApplyType.SpinGaugeValue:
			OnActive_GameEffect_SpinGaugeValue();
			break;
		case eGameEffectApplyType.SpinTime:
			OnActive_GameEffect_SpinTime();
			break;
		case eGameEffectApplyType.Attack:
			OnActive_GameEffect_Attack();
			break;
		case eGameEffectApplyType.Speed:
			OnActive_GameEffect_Speed();
			break;
		case eGameEffectApplyType.Gold:
			OnActive_GameEffect_Gold();
			break;
		case eGameEffectApplyType.TotalScore:
			OnActive_GameEffect_TotalScore();
			break;
		case eGameEffectApplyType.Stone_Count:
			OnActive_GameEffect_Stone_Count();
			break;
		case eGameEffectApplyType.Combo_AddIncrease:
			OnActive_GameEffect_Combo_AddIncrease();
			break;
		}
	}

	void OnActive_GameEffect_HP()
	{
		switch( _ExcelData_EffectDataInfo._eGameEffectTarget )
		{
		case eGameEffectTarget.Enemy:
			// Enemy target: every visible enemy has its current HP replaced by the formula result.
			int nCount = AppInstance.Instance._EnemyManager.GetNumCharacter_Visible();
			
			for( int i = 0; i < nCount; i ++ )
			{
				Character_Enemy character = AppInstance.Instance._EnemyManager.GetCharacter_Visible( i );
				if ( character != null )
				{
					int currHP = character.CurrHP;
					int resultHP = (int)Helper.Calculation_Excel_Effect( currHP, currHP, _ExcelData_EffectDataInfo );
					character.SetCurrHP( resultHP );				
				}
			}
			break;
		// EnemyGroup target: applies only when the agent is an enemy, and changes every other
		// member of its group but not the agent itself, using the flying-random HP setter.
		case eGameEffectTarget.EnemyGroup:
			Character_Enemy character_Enemy = _Character_Agent as Character_Enemy;
			if ( character_Enemy != null )
			{
				int nEnemyGroupCount = character_Enemy.GetEnemyGroup().GetNumCharacter();

				for( int i = 0; i < nEnemyGroupCount; i ++ )
				{
					Character_Enemy temp_character = character_Enemy.GetEnemyGroup().GetCharacter_byIndex( i );
					if ( temp_character != null && temp_character != character_Enemy )
					{
						int currHP = temp_character.CurrHP;
						int resultHP = (int)Helper.Calculation_Excel_Effect( currHP, currHP, _ExcelData_EffectDataInfo );

						temp_character.SetCurrHP_FlyingRandom( resultHP );
					}
				}
			}
			break;
		case eGameEffectTarget.Player:
			Character_Player character_player = AppInstance.Instance._CharacterManager.GetCharacter_Player();
			if ( character_player != null )
			{
				int currHP = character_player.CurrHP;
				int resultHP = (int)Helper.Calculation_Excel_Effect( currHP, currHP, _ExcelData_EffectDataInfo );

				character_player.SetCurrHP( resultHP );
			}
			break;
		}
	}

	void OnActive_GameEffect_MAXHP()
	{
		switch( _ExcelData_EffectDataInfo._eGameEffectTarget )
		{
		case eGameEffectTarget.Enemy:
			int nCount = AppInstance.Instance._EnemyManager.GetNumCharacter_Visible();
			
			for( int i = 0; i < nCount; i ++ )
			{
				Character_Enemy character = AppInstance.Instance._EnemyManager.GetCharacter_Visible( i );
				if ( character != null )
				{
					// The change in max HP is also added to current HP, so the amount missing
					// stays the same. Example: max 100, current 60, formula 120 gives a delta of
					// 20, so max becomes 120 and current 80. A lowered max lowers current HP by
					// the same amount.
					int appliedMaxHP = (int)Helper.Calculation_Excel_Effect( character.MaxHP, character.MaxHP, _ExcelData_EffectDataInfo );
					int maxHP = appliedMaxHP - character.MaxHP;
					character.SetMaxHP( character.MaxHP + maxHP );
					int currHP = character.CurrHP + maxHP;
					character.SetCurrHP( currHP );

				}
			}
			break;
		case eGameEffectTarget.EnemyGroup:
			Character_Enemy character_Enemy = _Character_Agent as Character_Enemy;
			if ( character_Enemy != null )
			{
				int nEnemyGroupCount = character_Enemy.GetEnemyGroup().GetNumCharacter();
				
				for( int i = 0; i < nEnemyGroupCount; i ++ )
				{
					Character_Enemy temp_character = character_Enemy.GetEnemyGroup().GetCharacter_byIndex( i );
					if ( temp_character != null && temp_character != character_Enemy )
					{
						int appliedMaxHP = (int)Helper.Calculation_Excel_Effect( temp_character.MaxHP, temp_character.MaxHP, _ExcelData_EffectDataInfo );
						int maxHP = appliedMaxHP - temp_character.MaxHP;
						temp_character.SetMaxHP( temp_character.MaxHP + maxHP );
						int currHP = temp_character.CurrHP + maxHP;
						temp_character.SetCurrHP_FlyingRandom( currHP );
					}
				}
			}
			break;
		case eGameEffectTarget.Player:
			Character_Player character_player = AppInstance.Instance._CharacterManager.GetCharacter_Player();
			if ( character_player != null )
			{
				int appliedMaxHP = (int)Helper.Calculation_Excel_Effect( character_player.MaxHP, character_player.MaxHP, _ExcelData_EffectDataInfo );
				int maxHP = appliedMaxHP - character_player.MaxHP;
				character_player.SetMaxHP( character_player.MaxHP + maxHP );
				int currHP = character_player.CurrHP + maxHP;
				character_player.SetCurrHP( currHP );
			}
			break;
		}
	}

	void OnActive_GameEffect_BodySize()
	{
		// Scale is computed from a base of 1 rather than the character's current scale. Example: a
		// result of 0.7 animates 1, 0.9, 0.8, 0.7.
		float currBodySize = 1f;
		float descentBodySizde = Helper.Calculation_Excel_Effect( 1f, 1f, _ExcelData_EffectDataInfo );

		GameEvent_BodySize gameEventBodySize = new GameEvent_BodySize( _Character_Agent, currBodySize, descentBodySizde );
		AppInstance.Instance._GameEventManager.AddGameEvent( gameEventBodySize );
	}
	
	void OnActive_GameEffect_SpinValue()
	{
		switch( _ExcelData_EffectDataInfo._eGameEffectTarget )
		{
		case eGameEffectTarget.Player:
			Character_Player character_player = AppInstance.Instance._CharacterManager.GetCharacter_Player();
			if ( character_player != null )
			{
				// Only the difference is stored. Example: SpinPoint 10 and a formula result of 12
				// give EffectSpinPoint 2, and erasing sets it back to 0.
				character_player.EffectSpinPoint = Helper.Calculation_Excel_Effect( character_player.SpinPoint, character_player.SpinPoint, _ExcelData_EffectDataInfo ) - character_player.SpinPoint;
			}
			break;
		}
	}

	void OnActive_GameEffect_SpinGaugeValue()
	{
		// Runs only in the in-game scene. The global spin gauge is rewritten with the truncated
		// result and then pushed to the in-game controller.
		if ( AppInstance.Instance._SceneManager._eCurrSceneType == eSceneType.eSceneType_InGame )
		{
			GameInfo._CurrSpinPoint = (int)Helper.Calculation_Excel_Effect( (float)GameInfo._CurrSpinPoint, (float)GameInfo._CurrSpinPoint, _ExcelData_EffectDataInfo );
			InGameController_Normal inGameController = AppInstance.Instance._SceneManager.GetScene_InGame().GetInGameController() as InGameController_Normal;
			if ( inGameController != null )
			{
				inGameController.SetSpinValue( GameInfo._CurrSpinPoint );
			}
		}
	}

	void OnActive_GameEffect_SpinTime()
	{
		switch( _ExcelData_EffectDataInfo._eGameEffectTarget )
		{
		case eGameEffectTarget.Player:
			Character_Player character_player = AppInstance.Instance._CharacterManager.GetCharacter_Player();
			if ( character_player != null )
			{
				// Same difference-only pattern as spin point, undone by
				// OnErase_GameEffect_SpinTime.
				character_player.EffectSpinTime = Helper.Calculation_Excel_Effect( character_player.SpinTime, character_player.SpinTime, _ExcelData_EffectDataInfo ) - character_player.SpinTime;
			}
			break;
		}
	}

	void OnActive_GameEffect_Attack()
	{
		switch( _ExcelData_EffectDataInfo._eGameEffectTarget )
		{
		case eGameEffectTarget.Player:
			Character_Player character_player = AppInstance.Instance._CharacterManager.GetCharacter_Player();
			if ( character_player != null )
			{
				// Same difference-only pattern for attack, undone by OnErase_GameEffect_Attack.
				character_player.EffectAttackPoint = Helper.Calculation_Excel_Effect( character_player.AttackPoint, character_player.AttackPoint, _ExcelData_EffectDataInfo ) - character_player.AttackPoint;
			}
			break;
		}
	}

	void OnActive_GameEffect_Speed()
	{
		switch( _ExcelData_EffectDataInfo._eGameEffectTarget )
		{
		case eGameEffectTarget.EnemyGroup:			
			// Applies only when the agent is an enemy, and covers every member of its group, the
			// agent included. Each new speed is computed from GetOriginSpeed rather than from the
			// current speed.
			if ( _Character_Agent.GetCharacterType() == eCharacterType.eCharacter_Enemy )
			{
				EnemyGroup enemyGroup = ( _Character_Agent as Character_Enemy ).GetEnemyGroup();
				int nCount = enemyGroup.GetNumCharacter();
				
				for( int i = 0; i < nCount; i ++ )
				{
					Character_Enemy character = enemyGroup.GetCharacter_byIndex( i );
					if ( character != null )
					{
						float originSpeed = character.GetOriginSpeed();
						float resultSpeed = Helper.Calculation_Excel_Effect( originSpeed, originSpeed, _ExcelData_EffectDataInfo );

						character.SetSpeed( resultSpeed );

						// Members currently in the move action pattern have their move animation
						// re-triggered after the speed change.
						if ( character.GetAction_Pattern().GetActionPatternType() == eActionPatternType.eActionPattern_Move )
						{
							( character.GetAction_Pattern() as Action_Pattern_Enemy ).OnAnimPlay_Move();
						}
					}
				}
			}
			break;
		}
	}

	void OnActive_GameEffect_Gold()
	{
		
	}

	void OnActive_GameEffect_TotalScore()
	{
	}

	void OnActive_GameEffect_Stone_Count()
	{
		InGameController_Normal inGameController = AppInstance.Instance._SceneManager.GetScene_InGame().GetInGameController() as InGameController_Normal;
		if ( inGameController != null )
		{
			// The formula is applied to a base of 1, and only the extra amount is added. Example:
			// a result of 3 adds 2 ball objects, and a result of 1 adds none.
			int addCount = (int)Helper.Calculation_Excel_Effect( 1, 1, _ExcelData_EffectDataInfo );
			inGameController.AddBallObject( addCount - 1 );
		}
	}

	void OnActive_GameEffect_Combo_AddIncrease()
	{
		// The global combo increase is overwritten with the truncated formula result; erasing
		// resets it to 1.
		GameInfo._GameEffect_Trans_Combo_AddIncrease = (int)Helper.Calculation_Excel_Effect( GameInfo._GameEffect_Trans_Combo_AddIncrease, GameInfo._GameEffect_Trans_Combo_AddIncrease, _ExcelData_EffectDataInfo );
	}

	/// <summary>
	/// HP, max HP, spin gauge and stone count have no case here, so erasing leaves those changes in
	/// place.
	/// </summary>
	public override void OnEraseEffect()
	{
		switch( _ExcelData_EffectDataInfo._eGameEffectCalcuResultType )
		{
		case eGameEffectApplyType.BodySize:
			OnErase_GameEffect_BodySize();
			break;
		case eGameEffectApplyType.SpinValue:
			OnErase_GameEffect_SpinValue();
			break;
		case eGameEffectApplyType.SpinTime:
			OnErase_GameEffect_SpinTime();
			break;
		case eGameEffectApplyType.Attack:
			OnErase_GameEffect_Attack();
			break;
		case eGameEffectApplyType.Speed:
			OnErase_GameEffect_Speed();			
			break;
		case eGameEffectApplyType.Combo_AddIncrease:
			OnErase_GameEffect_Combo_AddIncrease();
			break;
		}
	}

	void OnErase_GameEffect_BodySize()
	{
		// Animates from the character's current scale back to 1.
		float currBodySize = _Character_Agent.GetScale();
		float descentBodySizde = 1f;
		
		GameEvent_BodySize gameEventBodySize = new GameEvent_BodySize( _Character_Agent, currBodySize, descentBodySizde );
		AppInstance.Instance._GameEventManager.AddGameEvent( gameEventBodySize );
	}

	void OnErase_GameEffect_SpinValue()
	{
		Character_Player character_player = AppInstance.Instance._CharacterManager.GetCharacter_Player();
		if ( character_player != null )
		{
			character_player.EffectSpinPoint = 0f;
		}
	}

	void OnErase_GameEffect_SpinTime()
	{
		Character_Player character_player = AppInstance.Instance._CharacterManager.GetCharacter_Player();
		if ( character_player != null )
		{
			character_player.EffectSpinTime = 0f;
		}
	}
	
	void OnErase_GameEffect_Attack()
	{
		Character_Player character_player = AppInstance.Instance._CharacterManager.GetCharacter_Player();
		if ( character_player != null )
		{
			character_player.EffectAttackPoint = 0f;
		}
	}

	void OnErase_GameEffect_Speed()
	{
		switch( _ExcelData_EffectDataInfo._eGameEffectTarget )
		{
		case eGameEffectTarget.EnemyGroup:			
			// Returns every member of the agent's group to its origin speed and re-triggers the
			// move animation for members in the move pattern.
			if ( _Character_Agent.GetCharacterType() == eCharacterType.eCharacter_Enemy )
			{
				EnemyGroup enemyGroup = ( _Character_Agent as Character_Enemy ).GetEnemyGroup();
				int nCount = enemyGroup.GetNumCharacter();
				
				for( int i = 0; i < nCount; i ++ )
				{
					Character_Enemy character = enemyGroup.GetCharacter_byIndex( i );
					if ( character != null )
					{
						float originSpeed = character.GetOriginSpeed();
						character.SetSpeed( originSpeed );
												
						if ( character.GetAction_Pattern().GetActionPatternType() == eActionPatternType.eActionPattern_Move )
						{
							( character.GetAction_Pattern() as Action_Pattern_Enemy ).OnAnimPlay_Move();
						}
					}
				}
			}
			break;
		}
	}

	void OnErase_GameEffect_Combo_AddIncrease()
	{
		// Resets the combo increase to 1.
		GameInfo._GameEffect_Trans_Combo_AddIncrease = 1;
	}
}
