/*
 * Drives the goalkeeper enemy's animation patterns on top of Action_Pattern_Enemy. It keeps the
 * ball handed to it and marks that ball as grabbed. Its punching pattern is built like the other
 * enemy actions: visibility check, death guard, new one-clip pattern, then OnAnimationsPlay. When
 * self-defence or punching finishes, no follow-up pattern is started here.
 */
using System.Collections.Generic;
using UnityEngine;

public class Action_Pattern_Enemy_Goalkeeper : Action_Pattern_Enemy
{
	/// <summary>
	/// This is set only through SetMyselfHittingBall and is null until then.
	/// </summary>
	private BallObject		_MyselfHittingBall = null;

	// Constructor
	public Action_Pattern_Enemy_Goalkeeper()
	{
		_ExcelData_AnimData = ExcelDataManager.Instance.GetExcelData<ExcelData_AnimData_Enemy>();
	}

    //==============================================
    public override void Update()
    {
        base.Update();
    }
    //==============================================
    public override void SetMyselfHittingBall(BallObject ballObject)
    {
        // ballObject must not be null, because the next line calls a method on it.
        _MyselfHittingBall = ballObject;
        _MyselfHittingBall.SetBallState(BallObject.eBallState.eBallState_Grabbed); 
    }
    //==============================================
    public void OnAnimPlay_Punching()
    {
        if (null == _Character || _Character.IsVisible() == false)
        {
            return;
        }

        // This is stored before the death guard, so it changes even when punching is refused.
        _PrevActionPatternType = _ActionPattern.Key;

        if (_PrevActionPatternType == eActionPatternType.eActionPattern_Die)
        {
            return;
        }

        _ActionPattern = new KeyValuePair<eActionPatternType, List<Action_PatternInfo>>(eActionPatternType.eActionPattern_Punching, new List<Action_PatternInfo>());

        Action_PatternInfo kPatternInfo = null;

        kPatternInfo = new Action_PatternInfo();
        kPatternInfo._IsLoop = false;
        kPatternInfo._AnimType = "ANIM_PASSIVE_EFFECT";

        _ActionPattern.Value.Add(kPatternInfo);

        OnAnimationsPlay();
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
		
		switch (eType)
		{
        // Both cases share one branch, and after OnActionComplete neither starts a new pattern.
        case eActionPatternType.eActionPattern_Self_Defence: 
        case eActionPatternType.eActionPattern_Punching:
            {
                if (_ActionPattern.Key != eActionPatternType.eActionPattern_Die)
                {
                }
            }
            break;
        }
	}
}
