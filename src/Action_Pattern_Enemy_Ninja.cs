/*
 * Makes the ninja enemy jump over the enemy in front of it. OnAnimPlay_Jump builds a three-clip
 * pattern (start, looping air, end) and sets _Jump to rise from 0 to the front enemy's height over
 * the start clip's time. While the jump pattern is current, Update calls Update_Move and places
 * the enemy at landscape height plus the _Jump value. When _CurrAnimReverseIndex is 2,
 * OnAnim_JumpStop advances the clip and sets _Jump to fall back to 0 over the end clip's time. A
 * finished jump returns the enemy to moving.
 */
using System.Collections.Generic;
using UnityEngine;

public class Action_Pattern_Enemy_Ninja : Action_Pattern_Enemy
{
	private Character_Enemy		_Character_FrontEnemy;
	/// <summary>
	/// This is the height the arc peaks at; it is read from the front enemy when a jump starts and
	/// reused for the descent.
	/// </summary>
	private float				_FrontEnemyHeight = 0;
	private Transformer_Scalar	_Jump = new Transformer_Scalar(0.0f);

	// Constructor
	public Action_Pattern_Enemy_Ninja()
	{
		_ExcelData_AnimData = ExcelDataManager.Instance.GetExcelData<ExcelData_AnimData_Enemy>();
	}
	
	//==============================================
	public override void Update()
	{
		base.Update();
		
		switch (_ActionPattern.Key)
		{
		case eActionPatternType.eActionPattern_Jump:
			Update_Jump();
			break;
		}
	}
	
	private void Update_Jump()
	{
		Update_Move();
		// Elapsed time is scaled by GameInfo._GameProcessSpeed_Enemy, so the arc speeds up or
		// slows with that factor.
		_Jump.Update(Time.deltaTime * GameInfo._GameProcessSpeed_Enemy);
		float fHeight = _Jump.GetCurScalar();
		
		Vector3 vPos = _Character.GetPosition();
		// Ground height is read again each frame, so the arc follows the terrain: ground at 2.0
		// with _Jump at 1.5 puts the enemy at y 3.5.
		vPos.y = Helper.GetLandScapeHeight(vPos.x, vPos.z);
		_Character.SetPosition_IgnoreHeight(vPos + new Vector3(0, fHeight, 0));
	}

    //==============================================
    public override void OnAnim_JumpStop()
    {
        if (_CurrAnimReverseIndex == 2)
        {
            NextAnimPlay(_Character, string.Empty);

            _Jump.OnResetCallback();
            _Jump.OnResetEvent();
            _Jump.OnStop();

            TransformerEvent_Scalar kTimerEvent = null;
            // The descent keys are the front enemy's height at time 0, then 0 after the end clip's
            // _AnimTime (pattern entry 2).
            kTimerEvent = new TransformerEvent_Scalar(0, _FrontEnemyHeight);
            _Jump.AddEvent(kTimerEvent);

            kTimerEvent = new TransformerEvent_Scalar(_ActionPattern.Value[2]._AnimTime, 0.0f);
            _Jump.AddEvent(kTimerEvent);

            _Jump.OnPlay();
        }
    }
    //==============================================
    public override void OnAnimPlay_Jump(Character_Enemy FrontCharacter)
	{
		// This is assigned before the guards, so it is replaced even when the jump is refused.
		_Character_FrontEnemy = FrontCharacter;
		
		if (null == _Character || _Character.IsVisible() == false)
		{
			return;
		}
		
		// A jump already under way is not restarted.
		if (eActionPatternType.eActionPattern_Jump == _ActionPattern.Key)
		{
			return;
		}
		
		_PrevActionPatternType = _ActionPattern.Key;
		
		if (_PrevActionPatternType == eActionPatternType.eActionPattern_Die)
		{
			return;
		}
		
		_ActionPattern = new KeyValuePair<eActionPatternType, List<Action_PatternInfo>>(
														eActionPatternType.eActionPattern_Jump,
														new List<Action_PatternInfo>());
		
		Action_PatternInfo kPatternInfo = new Action_PatternInfo();
		kPatternInfo._IsLoop = false;
		kPatternInfo._AnimType = "ANIM_JUMP_START";
		_ActionPattern.Value.Add(kPatternInfo);
		
		kPatternInfo = new Action_PatternInfo();
		kPatternInfo._IsLoop = true;
		kPatternInfo._AnimType = "ANIM_JUMP_LOOP";
		_ActionPattern.Value.Add(kPatternInfo);
		
		kPatternInfo = new Action_PatternInfo();
		kPatternInfo._IsLoop = false;
		kPatternInfo._AnimType = "ANIM_JUMP_END";
		_ActionPattern.Value.Add(kPatternInfo);
		
		OnAnimationsPlay();
		
		if (null != _Character_FrontEnemy)
		{
			// With no front enemy the rise is not set up, and _FrontEnemyHeight keeps its last
			// value for the descent.
			_FrontEnemyHeight = _Character_FrontEnemy.GetHeight();
			
			_Jump.OnResetCallback();
			_Jump.OnResetEvent();
			_Jump.OnStop();
			
			TransformerEvent_Scalar kTimerEvent = null;
			kTimerEvent = new TransformerEvent_Scalar(0, 0.0f);
			_Jump.AddEvent(kTimerEvent);
			
			// This is built after OnAnimationsPlay, so _AnimTime is read from the pattern as it
			// stands after that call.
			kTimerEvent = new TransformerEvent_Scalar(_ActionPattern.Value[0]._AnimTime, _FrontEnemyHeight);
			_Jump.AddEvent(kTimerEvent);
			
			_Jump.OnPlay();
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
	protected override void OnDone_AnimPattern(eActionPatternType eType)
	{
		OnActionComplete(eType);
		
		switch(eType)
		{
		case eActionPatternType.eActionPattern_Jump:
			{
				if (_ActionPattern.Key != eActionPatternType.eActionPattern_Die)
				{
					OnAnimPlay_Move();
				}
			}
			break;
		}
	}
}
