using UnityEngine;

public class Character_Enemy_Base : Character_Enemy {
	/// <summary>
	/// Sets the table row and base speed before anything calls Initialize.
	/// </summary>
	public Character_Enemy_Base(ExcelData_EnemyDataInfo Info) {
		_ExcelData_EnemyDataInfo	= Info;
		_OriginSpeed				= 75.0f;

        _Action_Pattern = new Action_Pattern_Enemy_Base();
		_Action_Pattern.SetCharacter(this);
	}

	#region Rendering
	override public void SetVisible(bool IsVisible) {
		base.SetVisible(IsVisible);
	}
	#endregion

	#region 행동 처리
	// 볼에 맞을 시 데미지 상태가 아닐 때만 체력이 빠진다.
	public override void SetCurrHP_Ball(int CurrHP) {
		// 일반 적 데미지 처리
		// SetCurrHP가 실제 데미지를 처리하는 함수이므로 CurrHP <= 0의 체크까지 처리한다.
		if(GameInfo._IsGameOver == false && _Action_Pattern.GetActionPatternType() != eActionPatternType.eActionPattern_Die && _Action_Pattern.GetActionPatternType() != eActionPatternType.eActionPattern_HurdleJump) {
			base.SetCurrHP_Ball(CurrHP);
		}
	}

	// 투사체에 맞을 시 데미지 상태가 아닐 때만 체력이 빠진다.
	override public void SetCurrHP_Projecttile(int CurrHP) {
		// 일반 적 데미지 처리
		// SetCurrHP가 실제 데미지를 처리하는 함수이므로 CurrHP <= 0의 체크까지 처리한다.
		if (GameInfo._IsGameOver == false && _Action_Pattern.GetActionPatternType() != eActionPatternType.eActionPattern_Die && _Action_Pattern.GetActionPatternType() != eActionPatternType.eActionPattern_HurdleJump) {
			base.SetCurrHP_Projecttile(CurrHP);
		}
	}
	#endregion

	#region GameObject로부터 적의 각 속성을 복사.
	override protected void OnCharacterGameObjectComplete() {
		base.OnCharacterGameObjectComplete();
	}
	#endregion

	#region 부모 클래스로부터 상속 받은 virtual 함수.
	/// <summary>
	/// Deliberately empty: this type has no attack effects to remove when it dies.
	/// </summary>
	protected override void PreDieAction() {
	}
	#endregion
}
