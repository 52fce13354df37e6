/*
 * Drives the defence-type enemy's animation patterns on top of Action_Pattern_Enemy. Each entry
 * method checks that the character is present and visible, records the current pattern type in
 * _PrevActionPatternType and refuses to interrupt certain patterns. It then replaces
 * _ActionPattern with a one-clip pattern and calls OnAnimationsPlay. The base class reports
 * completion through OnDone_OneAnimation and OnDone_AnimPattern, and a finished self-defence puts
 * the enemy back to moving.
 */
using System.Collections.Generic;

public class Action_Pattern_Enemy_Defence : Action_Pattern_Enemy
{
	// Constructor
	public Action_Pattern_Enemy_Defence()
	{
		// Loads the enemy animation table, the same one the other enemy pattern classes load.
		_ExcelData_AnimData = ExcelDataManager.Instance.GetExcelData<ExcelData_AnimData_Enemy>();
	}

    //==============================================
    // An event has occurred.
    public override void OnAnimPlay_Self_Defence()
    {
        if (null == _Character || _Character.IsVisible() == false)
        {
            return;
        }

        // This is recorded before the guard below, so it changes even when the request is refused.
        _PrevActionPatternType = _ActionPattern.Key;

        // Self-defence cannot cut short a death or a hurdle jump, while plain defence below checks
        // only for death.
        if (_PrevActionPatternType == eActionPatternType.eActionPattern_Die ||
            _PrevActionPatternType == eActionPatternType.eActionPattern_HurdleJump)
        {
            return;
        }

        _ActionPattern = new KeyValuePair<eActionPatternType, List<Action_PatternInfo>>(eActionPatternType.eActionPattern_Self_Defence, new List<Action_PatternInfo>());

        Action_PatternInfo kPatternInfo = null;

        kPatternInfo = new Action_PatternInfo();
        kPatternInfo._IsLoop = false;
        kPatternInfo._AnimType = "ANIM_PASSIVE_EFFECT";

        _ActionPattern.Value.Add(kPatternInfo);

        OnAnimationsPlay();
    }

    public override void OnAnimPlay_Defence()
	{
		if (null == _Character || _Character.IsVisible() == false)
		{
			return;
		}
		
		_PrevActionPatternType = _ActionPattern.Key;
		
		if (_PrevActionPatternType == eActionPatternType.eActionPattern_Die)
		{
			return;
		}
		
		_ActionPattern = new KeyValuePair<eActionPatternType, List<Action_PatternInfo>>(
															eActionPatternType.eActionPattern_Defence,
															new List<Action_PatternInfo>());
		
		Action_PatternInfo kPatternInfo = null;
		
		kPatternInfo = new Action_PatternInfo();
		kPatternInfo._IsLoop = false;
		kPatternInfo._AnimType = "ANIM_STOP";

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
		case eActionPatternType.eActionPattern_Self_Defence:
			{
				// The check reads the current pattern, not eType, so an enemy that is now dying is
				// not switched to moving.
				if (_ActionPattern.Key != eActionPatternType.eActionPattern_Die)
				{
					OnAnimPlay_Move();
				}
			}
			break;
		}
	}
}
