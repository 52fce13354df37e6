/*
 * Drives the long-range enemy's animation patterns on top of Action_Pattern_Enemy. An attack
 * request builds a one-clip attack pattern, plays it and plays sound entry 4 when the sound table
 * has it. When the first clip of a death finishes, the elapsed-effect timer is reset and given a
 * single event (1.0, 0) that ends in OnDone_ElapsedEffect; glass-break deaths skip this. When the
 * whole death pattern finishes, the enemy is removed from the enemy manager. A finished attack
 * returns the enemy to moving unless it has died.
 */
using System.Collections.Generic;
using UnityEngine;

public class Action_Pattern_Enemy_Long : Action_Pattern_Enemy
{
	// Constructor
	public Action_Pattern_Enemy_Long()
	{
		_ExcelData_AnimData = ExcelDataManager.Instance.GetExcelData<ExcelData_AnimData_Enemy>();
	}

    //==============================================
    public override void OnAnimPlay_Attack()
	{
		if (null == _Character || _Character.IsVisible() == false)
		{
			return;
		}
		
		_PrevActionPatternType = _ActionPattern.Key;

        // A dying or hurdle-jumping enemy does not attack, so neither the death nor the jump is
        // cut short.
        if (_PrevActionPatternType == eActionPatternType.eActionPattern_Die ||
            _PrevActionPatternType == eActionPatternType.eActionPattern_HurdleJump)
		{
			return;
		}

		_ActionPattern = new KeyValuePair<eActionPatternType, List<Action_PatternInfo>>(
														eActionPatternType.eActionPattern_Attack,
														new List<Action_PatternInfo>());
		
		Action_PatternInfo kPatternInfo = null;
		
		kPatternInfo = new Action_PatternInfo();
		kPatternInfo._IsLoop = false;
		kPatternInfo._AnimType = "ANIM_PASSIVE_EFFECT";
		// This marks the clip as an attacking one; no other pattern builder in these files sets
		// the flag.
		kPatternInfo._IsAttack = true;

		_ActionPattern.Value.Add(kPatternInfo);
		
		OnAnimationsPlay();

		// The lookup runs after OnAnimationsPlay, and a missing entry just skips the sound.
		ExcelData_SoundInfo kSoundData = ExcelDataManager.Instance.GetExcelData<ExcelData_Sound>().FindSoundInfo(4);
		if (kSoundData != null)
		{
			AppInstance.Instance._SoundPlayer.EffSoundPlay(kSoundData._FileName);
		}
	}

	//==============================================
	// An event has occurred.
	protected override void OnDone_OneAnimation(int AnimIndex)
	{
		OneAnimComplete(AnimIndex);
	}
	
	//==============================================
	// An event has occurred.
	protected override void OneAnimComplete(int AnimIndex)
	{
		switch (_ActionPattern.Key)
		{
		case eActionPatternType.eActionPattern_Die:
			{
				// Only the first clip of the death starts the timer, and glass-break deaths skip
				// it.
				if (AnimIndex == 0 && _eDyingActionPattern != eDyingActionPattern.eDyingActionPattern_GlassBreak)
				{
					// The callback, events and run state are all cleared first, so the timer
					// starts with only the event added below.
					_Timer_ElapsedEffect.OnResetCallback();
					_Timer_ElapsedEffect.OnResetEvent();
					_Timer_ElapsedEffect.OnStop();
					
					TransformerEvent_Scalar kTimerEvent = null;
					kTimerEvent = new TransformerEvent_Scalar(1.0f, 0.0f);
					_Timer_ElapsedEffect.AddEvent(kTimerEvent);
					
					_Timer_ElapsedEffect.SetCallback(null, OnDone_ElapsedEffect);
					
					_Timer_ElapsedEffect.OnPlay();
				}
			}
			break;
			
		case eActionPatternType.eActionPattern_Stop:
			break;
		}
	}
	
	//==============================================
	// An event has occurred.
	protected override void OnDone_AnimPattern(eActionPatternType eType)
	{
		OnActionComplete(eType);
		
		switch(eType)
		{
		case eActionPatternType.eActionPattern_Attack:
			{
				if (_ActionPattern.Key != eActionPatternType.eActionPattern_Die)
				{
					OnAnimPlay_Move();
				}
			}
			break;
			
		case eActionPatternType.eActionPattern_Die:
			// This runs after OnActionComplete has handled the death pattern.
			AppInstance.Instance._EnemyManager.RemoveCharacter(_Character);
			break;
			
		case eActionPatternType.eActionPattern_Damage:
			break;
        }
    }
}
