/*
 * Once, at construction, runs the global stone lost-without-damage count through the effect
 * formula; Update and cleanup do nothing.
 */
using UnityEngine;

public class GameEvent_GameEffect_Stone_LostNotDamage : GameEvent_GameEffect
{
	public GameEvent_GameEffect_Stone_LostNotDamage( Character character, ExcelData_EffectDataInfo EffectDataInfo )
	{
		_eGameEventType = eGameEventType.eGameEvent_Stone_LostNotDamage;

		_Character_Agent = character;
		_ExcelData_EffectDataInfo = EffectDataInfo;

		int deviceTime = GameInfo._GameEffect_Stone_LostNotDamageCount;
		// The current count is passed as both inputs, and the result is truncated to an int.
		GameInfo._GameEffect_Stone_LostNotDamageCount = (int)Helper.Calculation_Excel_Effect( deviceTime, deviceTime, _ExcelData_EffectDataInfo );
	}
	
	public override void Update(){}

	protected override void Inner_OnDestroy()
	{
	}
}
