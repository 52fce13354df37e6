/*
 * Defines an enemy with base speed 75, driven by Action_Pattern_Enemy_Goalkeeper, that ignores
 * ball hits while the Enemy_Stone_Return effect is active on it. It keeps the inherited projectile
 * handling and passes the ball that hits it to its action pattern. It also removes its attack
 * effects before death and before the win animation.
 */
using UnityEngine;

public class Character_Enemy_Goalkeeper : Character_Enemy {
	public Character_Enemy_Goalkeeper(ExcelData_EnemyDataInfo Info) {
		_ExcelData_EnemyDataInfo	= Info;
		_OriginSpeed				= 75.0f;

        _Action_Pattern = new Action_Pattern_Enemy_Goalkeeper();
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

	#region 행동 처리
	override public void SetCurrHP_Ball(int CurrHP) {
		if (GameInfo._IsGameOver == false && _Action_Pattern.GetActionPatternType() != eActionPatternType.eActionPattern_Die && _Action_Pattern.GetActionPatternType() != eActionPatternType.eActionPattern_HurdleJump) {
			// A non-null result means a matching effect is active for this enemy, so the ball
			// deals no damage. The Die and HurdleJump checks run before this lookup.
			ExcelData_EffectDataInfo		showEffectDataInfo	= AppInstance.Instance._Used_EffectManager.IsEffectActive(this, eGameEffectType.Enemy_Stone_Return, eGameEffectTarget.Stone, eGameEffectApplyType.None);
			if (showEffectDataInfo == null) {
				base.SetCurrHP_Ball(CurrHP);
			}
		}
	}

	/// <summary>
	/// The base version is empty; this one hands the hitting ball to the action pattern.
	/// </summary>
	override public void SetMyselfHittingBall(BallObject ballObject) {
		Action_Pattern_Enemy		actionPatternEnemy		= _Action_Pattern as Action_Pattern_Enemy;
		actionPatternEnemy.SetMyselfHittingBall(ballObject);
	}
	#endregion

	#region 부모 클래스로부터 상속 받은 virtual 함수.
	override protected void PreDieAction() {
		// 죽을 때 이펙트 Off.
		foreach (Used_Effect_Attack data in _Used_Effect_AttackList) {
			AppInstance.Instance._Used_EffectManager.RemoveEffect(data._Used_Effect);
		}

		_Used_Effect_AttackList.Clear();
	}

	override protected void OnPreWin() {
		foreach (Used_Effect_Attack data in _Used_Effect_AttackList) {
			AppInstance.Instance._Used_EffectManager.RemoveEffect(data._Used_Effect);
		}

		_Used_Effect_AttackList.Clear();
	}
	#endregion
}
