/*
 * Drives the player character's animation patterns. Every OnAnimPlay_ method checks that the
 * character is present and visible. Most then skip the request when the same clip is already first
 * in the pattern or when a blocking pattern (game over, damage, some attacks or skills) is
 * current. Otherwise they replace _ActionPattern with a single-clip pattern and call
 * OnAnimationsPlay. When a pattern finishes, OnDone_AnimPattern drops back to an empty idle
 * pattern, except after game over, and passes on a queued passive-skill attack. Separately,
 * OnFallingDown starts a fall that Update advances each frame until the player is far enough
 * below.
 */
using System.Collections.Generic;
using UnityEngine;

public class Action_Pattern_Player : Action_Pattern
{
	/// <summary>
	/// This is set when an attack is requested while an attack clip is already playing;
	/// OnDone_AnimPattern clears it when an eActionPattern_Attack pattern finishes.
	/// </summary>
	private bool				_IsAttackPassiveSkillPlay = false;
	private bool				_IsFallingDown = false;
	/// <summary>
	/// This holds the scale at the start of a fall and is restored when the fall ends.
	/// </summary>
	private Vector3             _OriginScale;

	// Constructor
	public Action_Pattern_Player()
	{
        _ExcelData_AnimData = ExcelDataManager.Instance.GetExcelData<ExcelData_AnimData_Main>();
	}

    //==============================================
    public override void Update()
    {
        base.Update();

        // Falling runs on top of the base update, and only between OnFallingDown and the end of
        // the fall.
        if (!_IsFallingDown)
        {
            return;
        }

        UpdateFallingDown();
    }

    //==============================================
    public void OnFallingDown()
    {
        if (null == _Character || _Character.IsVisible() == false)
        {
            return;
        }
        
        // This acts on the player taken from the character manager, not on _Character; only the
        // visibility check uses _Character.
        Character_Player player = AppInstance.Instance._CharacterManager.GetCharacter_Player();
        // The scale is saved before the fall shrinks x and z, so UpdateFallingDown can put it
        // back.
        _OriginScale = player.GetCharacterGameObject().transform.localScale;
        player.GetShadowObj().SetActive(false);

        _IsFallingDown = true;
    }

    //==============================================
    public void OnAnimPlay_LMove()
	{
		if (null == _Character || _Character.IsVisible() == false)
		{
			return;
		}

		// If the same clip is already first in the pattern, returning keeps the loop from
		// restarting on repeated input.
		if (_ActionPattern.Value.Count > 0 && _ActionPattern.Value[0]._AnimType == "ANIM_L_MOVE")
        {
            return;
        }

		// Side moves do not interrupt game over, damage, attacks or skills.
		switch (_ActionPattern.Key)
		{
		case eActionPatternType.eActionPattern_GameOver:
		case eActionPatternType.eActionPattern_BAttack:
        case eActionPatternType.eActionPattern_BSAttack:
		case eActionPatternType.eActionPattern_Skill:
		case eActionPatternType.eActionPattern_Damage:
        case eActionPatternType.eActionPattern_PassiveAttack:
            return;
		}

		_ActionPattern = new KeyValuePair<eActionPatternType, List<Action_PatternInfo>>(
															eActionPatternType.eActionPattern_Move,
															new List<Action_PatternInfo>());

		Action_PatternInfo kPatternInfo = new Action_PatternInfo();
		kPatternInfo._IsLoop = true;
		kPatternInfo._AnimType = "ANIM_L_MOVE";
		
		_ActionPattern.Value.Add(kPatternInfo);
		
		OnAnimationsPlay();
	}

	//==============================================
	public void OnAnimPlay_RMove()
	{
		if (null == _Character || _Character.IsVisible() == false)
		{
			return;
		}
		
		// This mirrors OnAnimPlay_LMove with the right-move clip and uses the same guards.
		if (_ActionPattern.Value.Count > 0 && _ActionPattern.Value[0]._AnimType == "ANIM_R_MOVE")
		{
            return;
        }

		switch (_ActionPattern.Key)
		{
		case eActionPatternType.eActionPattern_GameOver:
		case eActionPatternType.eActionPattern_BAttack:
        case eActionPatternType.eActionPattern_BSAttack:
		case eActionPatternType.eActionPattern_Skill:
		case eActionPatternType.eActionPattern_Damage:
        case eActionPatternType.eActionPattern_PassiveAttack:
			return;
		}
		
		_ActionPattern = new KeyValuePair<eActionPatternType, List<Action_PatternInfo>>(
															eActionPatternType.eActionPattern_Move,
															new List<Action_PatternInfo>());
		
		Action_PatternInfo kPatternInfo = new Action_PatternInfo();
		kPatternInfo._IsLoop = true;
		kPatternInfo._AnimType = "ANIM_R_MOVE";
		
		_ActionPattern.Value.Add(kPatternInfo);
		
		OnAnimationsPlay();
	}

	//==============================================
	public void OnAnimPlay_LMove_Immediate()
	{
		if (null == _Character || _Character.IsVisible() == false)
		{
			return;
		}
		
		// Only the same-clip check remains; with no pattern-type switch, this can replace any
		// pattern, game over included.
		if (_ActionPattern.Value.Count > 0 && _ActionPattern.Value[0]._AnimType == "ANIM_L_MOVE")
		{
            return;
        }
		
		_ActionPattern = new KeyValuePair<eActionPatternType, List<Action_PatternInfo>>(
															eActionPatternType.eActionPattern_Move,
															new List<Action_PatternInfo>());
		
		Action_PatternInfo kPatternInfo = new Action_PatternInfo();
		kPatternInfo._IsLoop = true;
		kPatternInfo._AnimType = "ANIM_L_MOVE";
		
		_ActionPattern.Value.Add(kPatternInfo);
		
		OnAnimationsPlay();
	}

	//==============================================
	public void OnAnimPlay_RMove_Immediate()
	{
		if (null == _Character || _Character.IsVisible() == false)
		{
			return;
		}
		
		// Like the left version, this can cut into any pattern except a right move that is already
		// playing.
		if (_ActionPattern.Value.Count > 0 && _ActionPattern.Value[0]._AnimType == "ANIM_R_MOVE")
		{
            return;
        }
		
		_ActionPattern = new KeyValuePair<eActionPatternType, List<Action_PatternInfo>>(
															eActionPatternType.eActionPattern_Move,
															new List<Action_PatternInfo>());
		
		Action_PatternInfo kPatternInfo = new Action_PatternInfo();
		kPatternInfo._IsLoop = true;
		kPatternInfo._AnimType = "ANIM_R_MOVE";
		
		_ActionPattern.Value.Add(kPatternInfo);
		
		OnAnimationsPlay();
	}

	//==============================================
	public void OnAnimPlay_FMove()
	{
		if (null == _Character || _Character.IsVisible() == false)
		{
			return;
		}
		
		// There is no guard besides visibility: a forward move replaces any pattern and restarts
		// even when the character is already moving forward.
		_ActionPattern = new KeyValuePair<eActionPatternType, List<Action_PatternInfo>>(
															eActionPatternType.eActionPattern_Move,
															new List<Action_PatternInfo>());
		
		Action_PatternInfo kPatternInfo = new Action_PatternInfo();
		kPatternInfo._IsLoop = true;
		kPatternInfo._AnimType = "ANIM_F_MOVE";
		
		_ActionPattern.Value.Add(kPatternInfo);
		
		OnAnimationsPlay();
	}

	//==============================================
	public void OnAnimPlay_BAttack()
	{
		if (null == _Character || _Character.IsVisible() == false)
		{
			return;
		}

		// Repeated presses do not restart the same attack clip.
		if (_ActionPattern.Value.Count > 0 && _ActionPattern.Value[0]._AnimType == "ANIM_BATTACK")
		{
			return;
		}

		switch (_ActionPattern.Key)
		{
		case eActionPatternType.eActionPattern_GameOver:
		case eActionPatternType.eActionPattern_Damage:
			return;
		}
		
		_ActionPattern = new KeyValuePair<eActionPatternType, List<Action_PatternInfo>>(
															eActionPatternType.eActionPattern_BAttack,
															new List<Action_PatternInfo>());
		
		Action_PatternInfo kPatternInfo = new Action_PatternInfo();
		kPatternInfo._IsLoop = false;
		kPatternInfo._AnimType = "ANIM_BATTACK";
		
		_ActionPattern.Value.Add(kPatternInfo);
		
		OnAnimationsPlay();
	}

    //==============================================
    public void OnAnimPlay_BSAttack()
    {
        if (null == _Character || _Character.IsVisible() == false)
        {
            return;
        }

        // The same rule applies to the other attack clip.
        if (_ActionPattern.Value.Count > 0 && _ActionPattern.Value[0]._AnimType == "ANIM_BSATTACK")
        {
            return;
        }

        switch (_ActionPattern.Key)
        {
        case eActionPatternType.eActionPattern_GameOver:
        case eActionPatternType.eActionPattern_Damage:
            return;
        }

        _ActionPattern = new KeyValuePair<eActionPatternType, List<Action_PatternInfo>>(
                                                            eActionPatternType.eActionPattern_BSAttack,
                                                            new List<Action_PatternInfo>());
         

        Action_PatternInfo kPatternInfo = new Action_PatternInfo();
        kPatternInfo._IsLoop = false;
        kPatternInfo._AnimType = "ANIM_BSATTACK"; 

        _ActionPattern.Value.Add(kPatternInfo);

        OnAnimationsPlay();
    }
	//==============================================
	public void OnAnimPlay_Attack()
	{
		if (null == _Character || _Character.IsVisible() == false)
		{
			return;
		}
		
		// If an attack clip (left, right or critical) is already first, the request is remembered
		// in the flag instead of replacing that clip.
		if (_ActionPattern.Value.Count > 0 &&
			((_ActionPattern.Value[0]._AnimType == "ANIM_L_ATTACK") ||
			(_ActionPattern.Value[0]._AnimType == "ANIM_R_ATTACK") ||
			(_ActionPattern.Value[0]._AnimType == "ANIM_CRITICAL_ATTACK")))
		{
			_IsAttackPassiveSkillPlay = true;
			return;
		}
		
		switch (_ActionPattern.Key)
		{
		case eActionPatternType.eActionPattern_GameOver:
		case eActionPatternType.eActionPattern_Damage:
		case eActionPatternType.eActionPattern_Skill:
			return;
		}
		
		// This builds eActionPattern_PassiveAttack with the ANIM_ATTACK clip; the left, right and
		// critical clips checked above are not started here.
		_ActionPattern = new KeyValuePair<eActionPatternType, List<Action_PatternInfo>>(
															eActionPatternType.eActionPattern_PassiveAttack,
															new List<Action_PatternInfo>());
		
		Action_PatternInfo kPatternInfo = new Action_PatternInfo();
		kPatternInfo._IsLoop = false;
		kPatternInfo._AnimType = "ANIM_ATTACK";
		
		_ActionPattern.Value.Add(kPatternInfo);
		
		OnAnimationsPlay();
	}

	//==============================================
	private void OnAnimPlay_ForceIdle()
	{
		if (null == _Character || _Character.IsVisible() == false)
		{
			return;
		}

		// Only game over blocks this; unlike OnAnimPlay_Idle, it interrupts damage and restarts a
		// running idle.
		if (_ActionPattern.Key == eActionPatternType.eActionPattern_GameOver)
		{
			return;
		}
		
		_ActionPattern = new KeyValuePair<eActionPatternType, List<Action_PatternInfo>>(
															eActionPatternType.eActionPattern_Idle,
															new List<Action_PatternInfo>());
		
		Action_PatternInfo kPatternInfo = new Action_PatternInfo();
		kPatternInfo._IsLoop = true;
		kPatternInfo._AnimType = "ANIM_IDLE";
		
		_ActionPattern.Value.Add(kPatternInfo);
		
		OnAnimationsPlay();
	}

	public void OnAnimPlay_Idle()
	{
		if (null == _Character || _Character.IsVisible() == false)
		{
			return;
		}

		// Idle does not cut off a left or right attack, and a running idle is not restarted.
		if (_ActionPattern.Value.Count > 0 &&
			((_ActionPattern.Value[0]._AnimType == "ANIM_IDLE") ||
			(_ActionPattern.Value[0]._AnimType == "ANIM_L_ATTACK") ||
			(_ActionPattern.Value[0]._AnimType == "ANIM_R_ATTACK")))
		{
            return;
        }

		switch (_ActionPattern.Key)
		{
		case eActionPatternType.eActionPattern_GameOver:
		case eActionPatternType.eActionPattern_Damage:
			return;
		}

		_ActionPattern = new KeyValuePair<eActionPatternType, List<Action_PatternInfo>>(
															eActionPatternType.eActionPattern_Idle,
															new List<Action_PatternInfo>());
		
		Action_PatternInfo kPatternInfo = new Action_PatternInfo();
		kPatternInfo._IsLoop = true;
		kPatternInfo._AnimType = "ANIM_IDLE";
		
		_ActionPattern.Value.Add(kPatternInfo);
		
		OnAnimationsPlay();
	}

	//==============================================
	public void OnAnimPlay_Win()
	{
		if (null == _Character || _Character.IsVisible() == false)
		{
			return;
		}

		// There is no pattern check, so a win replaces anything, game over included.
		_ActionPattern = new KeyValuePair<eActionPatternType, List<Action_PatternInfo>>(
															eActionPatternType.eActionPattern_Win,
															new List<Action_PatternInfo>());
		
		Action_PatternInfo kPatternInfo = new Action_PatternInfo();
		kPatternInfo._IsLoop = true;
		kPatternInfo._AnimType = "ANIM_WIN";
		
		_ActionPattern.Value.Add(kPatternInfo);
		
		OnAnimationsPlay();
	}
	//==============================================
	public void OnAnimPlay_Skill(string AnimName)
	{
        if (null == _Character || _Character.IsVisible() == false)
        {
            return;
        }

		// Only game over blocks a skill, so a skill can interrupt damage and attacks.
		switch (_ActionPattern.Key)
		{
		case eActionPatternType.eActionPattern_GameOver:
			return;
		}

		_ActionPattern = new KeyValuePair<eActionPatternType, List<Action_PatternInfo>>(
															eActionPatternType.eActionPattern_Skill,
															new List<Action_PatternInfo>());
		
		Action_PatternInfo kPatternInfo = new Action_PatternInfo();
		kPatternInfo._IsLoop = false;
		kPatternInfo._AnimType = "ANIM_WIN"; 
		// _AnimName comes from the caller's argument, while the _AnimType on the line above is
		// fixed.
		kPatternInfo._AnimName = AnimName;

		_ActionPattern.Value.Add(kPatternInfo);

		OnAnimationsPlay();
	}

    //==============================================
    public void OnAnimPlay_GameOver(eGameOverType eType)
    {
        if (null == _Character || _Character.IsVisible() == false)
        {
            return;
        }

		// Game over is never refused, and once it is set most of the requests above check for it
		// and return.
		_ActionPattern = new KeyValuePair<eActionPatternType, List<Action_PatternInfo>>(
															eActionPatternType.eActionPattern_GameOver,
															new List<Action_PatternInfo>());
		
		Action_PatternInfo kPatternInfo = new Action_PatternInfo();
		kPatternInfo._IsLoop = false;
		kPatternInfo._AnimType = "ANIM_GAME_OVER";

		_ActionPattern.Value.Add(kPatternInfo);

		_Character.SetBaseIdleAnimName(string.Empty);
		
		OnAnimationsPlay();
    }

	//==============================================
	public void OnAnimPlay_GameStart()
	{
        if (null == _Character || _Character.IsVisible() == false)
        {
            return;
        }

		// Game start has no pattern check and can replace any pattern, including game over.
		_ActionPattern = new KeyValuePair<eActionPatternType, List<Action_PatternInfo>>(
															eActionPatternType.eActionPattern_GameStart,
															new List<Action_PatternInfo>());
		
		Action_PatternInfo kPatternInfo = new Action_PatternInfo();
		kPatternInfo._IsLoop = false;
		kPatternInfo._AnimType = "ANIM_GAME_START";
		
		_ActionPattern.Value.Add(kPatternInfo);
		
		OnAnimationsPlay();
	}

	//==============================================
	public void OnAnimPlay_Damage()
	{
		if (null == _Character || _Character.IsVisible() == false)
		{
			return;
		}

		// Damage interrupts everything but game over, and the move and attack requests above are
		// refused while damage is current.
		if (_ActionPattern.Key == eActionPatternType.eActionPattern_GameOver)
		{
			return;
		}

		_ActionPattern = new KeyValuePair<eActionPatternType, List<Action_PatternInfo>>(
															eActionPatternType.eActionPattern_Damage,
															new List<Action_PatternInfo>());
		
		Action_PatternInfo kPatternInfo = new Action_PatternInfo();
		kPatternInfo._IsLoop = false;
		kPatternInfo._AnimType = "ANIM_DMG";
		
		_ActionPattern.Value.Add(kPatternInfo);

		OnAnimationsPlay();
	}

	//==============================================
	// An event has occurred.
	protected override void OnDone_OneAnimation(int AnimIndex)
    {
    }

	//==============================================
	// An event has occurred.
	protected override void OnDone_AnimPattern(eActionPatternType eType)
	{
		// Every other finished pattern becomes an idle key with an empty clip list, and no
		// OnAnimationsPlay call follows here. The empty list lets the next OnAnimPlay_Idle pass
		// its same-clip check. Game over keeps its pattern, so the game-over guards keep refusing
		// requests.
		if (eType != eActionPatternType.eActionPattern_GameOver)
		{
			_ActionPattern = new KeyValuePair<eActionPatternType, List<Action_PatternInfo>>(
																eActionPatternType.eActionPattern_Idle,
																new List<Action_PatternInfo>());
		}

		switch (eType)
		{
		case eActionPatternType.eActionPattern_GameStart:
			break;

		case eActionPatternType.eActionPattern_Attack:
			{
				// A request queued while an attack clip played is passed to the player as a used
				// skill attack, and then the flag is cleared.
				if (_IsAttackPassiveSkillPlay)
				{
					((Character_Player)_Character).SetActive_Used_Skill_Attack(true);
					_IsAttackPassiveSkillPlay = false;
				}
			}
			break;
		}
	}

    private void UpdateFallingDown()
    {
        // This runs each frame from Update while _IsFallingDown is set.
        Character_Player player = AppInstance.Instance._CharacterManager.GetCharacter_Player();
        Vector3 oldPosition = player.GetCharacterGameObject().transform.position;
        Vector3 newPosition = oldPosition;
        Vector3 newScale = player.GetCharacterGameObject().transform.localScale;
        // The fall ends at y -500 or below: the scale is restored and the flag cleared, but the
        // position stays where the fall stopped.
        if (newPosition.y <= -500)
        {
            player.GetCharacterGameObject().transform.localScale = _OriginScale;
            _IsFallingDown = false;
        }
        else
        { 

            // The player falls _fallingSpeed * 10 units per second; for example, a speed of 5 at a
            // frame time of 0.02 drops 1 unit, so a fall from y 0 lasts 500 such frames.
            newPosition.y -= GameInfo._fallingSpeed * Time.deltaTime * 10;
            player.GetCharacterGameObject().transform.position = newPosition;

            // Only x and z shrink; the y scale is left as it is.
            newScale.x -= GameInfo._fallingScaleSpeed * Time.deltaTime;
            newScale.z -= GameInfo._fallingScaleSpeed * Time.deltaTime;

            player.GetCharacterGameObject().transform.localScale = newScale;
        }
    }
}
