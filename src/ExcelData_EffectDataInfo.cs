using UnityEngine;

/**
 * @file		ExcelData_EffectData.cs
 * @brief		효과데이터
 */
public class ExcelData_EffectDataInfo
{
	/// <summary>
	/// Every field starts at None, zero or empty. A reader sees these values for anything left
	/// unset.
	/// </summary>
	public uint									_ID																		= 0;							// 효과 Unique ID
	public int									_Level_Limit															= 0;							// 레벨 제한 (0이면 제한없음)
	public eGameEffectKind						_eGameEffectKind														= eGameEffectKind.None;		// 일시적,영구적,설치형 효과 여부
	public eGameEffectType						_eGameEffectType														= eGameEffectType.None;		// 효과종류
	public eGameEffectTarget					_eGameEffectTarget														= eGameEffectTarget.None;		// 타겟(조건)
	/// <summary>
	/// Result area and calculation target share eGameEffectApplyType, so both are picked from one
	/// value set.
	/// </summary>
	public eGameEffectApplyType					_eGameEffectCalcuResultType												= eGameEffectApplyType.None;	// 계산결과 적용할 영역
	public eGameEffectApplyType					_eGameEffectCalcuTargetType												= eGameEffectApplyType.None;	// 계산대상
	public eGameEffectCalculationType			_eGameEffectCalculationType												= eGameEffectCalculationType.None;		// 계산타입

	public float								_EffectValue															= 0.0f;							// 효과 수치
	public eGameEffectSubstitutionType			_eGameEffectSubstitutionType											= eGameEffectSubstitutionType.None;	// 효과 수치 보정타입
	public float								_EffectRandomValue														= 0.0f;							// 효과 수치 보정
	public float								_KeepEffectValue														= 0.0f;							// 효과 유지 수치(지속적 데미지라던가)
	public float								_KeepTime																= 0.0f;							// 지속 시간
	public float								_AppearDelay															= 0.0f;							// 등장 딜레이 시간
	public float								_AttackMinDistance														= 0.0f;							// 공격 최소 거리
	public float								_AttackRange															= 0.0f;							// 공격 범위
	public float								_AttackLength															= 0.0f;							// 공격 길이(사거리)
	public float								_ProjectileSpeed														= 0.0f;							// Projectile 속도
	public string								_ProjectileShotParticle													= string.Empty;					// Projectile 발사시 파티클 이름
	public string								_ProjectileParticle														= string.Empty;					// Projectile 파티클 이름
	public string								_ProjectileDamageParticle												= string.Empty;					// Projectile 데미지입히고 없어질때 발생하는 파티클 이름
}
