/*
 * Defines a faster enemy, with base speed 110, driven by Action_Pattern_Enemy_Ninja. On each
 * update it jumps over an enemy found in front of it and stops jumping once none is found. Hits
 * are ignored while it is dying or hurdle-jumping. Its death hook is empty, so its attack effects
 * are not removed there.
 */
using UnityEngine;

public class Character_Enemy_Ninja : Character_Enemy {
	public Character_Enemy_Ninja(ExcelData_EnemyDataInfo Info) {
		_ExcelData_EnemyDataInfo	= Info;
		_OriginSpeed				= 110.0f;

        _Action_Pattern = new Action_Pattern_Enemy_Ninja();
		_Action_Pattern.SetCharacter(this);
	}

	#region Rendering
	override public void SetVisible(bool IsVisible) {
		base.SetVisible(IsVisible);
	}
	#endregion

	#region GameObject로부터 적의 각 속성을 복사.
	override protected void OnCharacterGameObjectComplete() {
		base.OnCharacterGameObjectComplete();
	}
	#endregion

	#region 행동 처리.
	#region Update
	override protected void Inner_Update() {
		// The base call runs first, so the distance-based switching of attack effects happens
		// every frame whatever the jump state.
		base.Inner_Update();

		// 앞에 몬스터가 있는지 체크.
		if(_Action_Pattern.GetActionPatternType() != eActionPatternType.eActionPattern_StartJump && _Action_Pattern.GetActionPatternType() != eActionPatternType.eActionPattern_Die) {
			Character_Enemy			frontEnemy		= AppInstance.Instance._EnemyManager.GetCharacter_FrontEnemy(this);
			Action_Pattern_Enemy_Ninja		actionPatternEnemyNinja		= _Action_Pattern as Action_Pattern_Enemy_Ninja;
			if (frontEnemy != null && _Action_Pattern != null) {
				if (actionPatternEnemyNinja.GetActionPatternType() != eActionPatternType.eActionPattern_Jump) {
					actionPatternEnemyNinja.OnAnimPlay_Jump(frontEnemy);
				}
			} else if (_Action_Pattern != null) {
				if (actionPatternEnemyNinja.GetActionPatternType() == eActionPatternType.eActionPattern_Jump) {
					actionPatternEnemyNinja.OnAnim_JumpStop();
				}
			}
		}
	}
	#endregion

	override public void SetCurrHP_Ball(int CurrHP) {
		if(GameInfo._IsGameOver == false && _Action_Pattern.GetActionPatternType() != eActionPatternType.eActionPattern_Die && _Action_Pattern.GetActionPatternType() != eActionPatternType.eActionPattern_HurdleJump) {
			base.SetCurrHP_Ball(CurrHP);
		}
	}

	override public void SetCurrHP_Projecttile(int CurrHP) {
		if (GameInfo._IsGameOver == false && _Action_Pattern.GetActionPatternType() != eActionPatternType.eActionPattern_Die && _Action_Pattern.GetActionPatternType() != eActionPatternType.eActionPattern_HurdleJump) {
			base.SetCurrHP_Projecttile(CurrHP);
		}
	}
	#endregion

	#region 부모 클래스로부터 상속 받은 virtual 함수.
	override protected void PreDieAction() {
	}
	#endregion
}
