/*
 * Drives a trap's animation patterns from the trap animation table. The trap starts idle only when
 * no clip is in its pattern, opens once with a sound, and closes on every request. Each request
 * checks that the trap is present and visible, replaces _ActionPattern with a one-clip pattern and
 * calls OnAnimationsPlay. The completion callbacks change nothing.
 */
using System.Collections.Generic;

public class Action_Pattern_Trap : Action_Pattern
{
    private bool                _IsAttackPassiveSkillPlay = false;

    // Constructor
    public Action_Pattern_Trap()
    {
        // This loads the trap table rather than the enemy or main tables used by the other pattern
        // classes.
        _ExcelData_AnimData = ExcelDataManager.Instance.GetExcelData<ExcelData_AnimData_Trap>();
    }

    //==============================================
    public override void Update()
    {
        base.Update();
    }

    //==============================================
    public void OnAnimPlay_Idle()
    {
        if (null == _Character || _Character.IsVisible() == false)
        {
            return;
        }

        // Any existing clip, from any pattern, blocks idle, so idle starts only from an empty
        // pattern; after a close, for example, the close clip stays in the list and idle is
        // refused.
        if (_ActionPattern.Value.Count > 0)
        {
            return;
        }

        _ActionPattern = new KeyValuePair<eActionPatternType, List<Action_PatternInfo>>(
                                                            eActionPatternType.eActionPattern_Trap_Idle,
                                                            new List<Action_PatternInfo>());

        Action_PatternInfo kPatternInfo = new Action_PatternInfo();
        kPatternInfo._IsLoop = true;
        kPatternInfo._AnimType = "ANIM_IDLE";

        _ActionPattern.Value.Add(kPatternInfo);

        OnAnimationsPlay();
    }

    //==============================================
    public void OnAnimPlay_Open()
    {
        if (null == _Character || _Character.IsVisible() == false)
        {
            return;
        }

        // Opening again while open does nothing: neither the open clip nor its sound restarts.
        if (_ActionPattern.Key == eActionPatternType.eActionPattern_Trap_Open)
        {
            return;
        }

        // Sound entry 16 plays before the pattern switch, and only when the open is not refused; a
        // missing entry skips the sound.
        ExcelData_SoundInfo kSoundData = ExcelDataManager.Instance.GetExcelData<ExcelData_Sound>().FindSoundInfo(16);
        if (kSoundData != null)
        {
            AppInstance.Instance._SoundPlayer.EffSoundPlay(kSoundData._FileName);
        }

        _ActionPattern = new KeyValuePair<eActionPatternType, List<Action_PatternInfo>>(
                                                            eActionPatternType.eActionPattern_Trap_Open,
                                                            new List<Action_PatternInfo>());

        Action_PatternInfo kPatternInfo = new Action_PatternInfo();
        kPatternInfo._IsLoop = false;
        // The clip does not loop, and nothing here changes the pattern when it ends, so the trap
        // stays on its open pattern until a close request.
        kPatternInfo._AnimType = "ANIM_OPEN";

        _ActionPattern.Value.Add(kPatternInfo);

        OnAnimationsPlay();
    }

    //==============================================
    public void OnAnimPlay_Close()
    {
        if (null == _Character || _Character.IsVisible() == false)
        {
            return;
        }

        eActionPatternType          ePrevActionPatternType = _ActionPattern.Key;
        // Close has no pattern check, so it restarts even while the trap is already closing.
        _ActionPattern = new KeyValuePair<eActionPatternType, List<Action_PatternInfo>>(
                                                            eActionPatternType.eActionPattern_Trap_Close,
                                                            new List<Action_PatternInfo>());

        Action_PatternInfo kPatternInfo = new Action_PatternInfo();
        kPatternInfo._IsLoop = false;
        kPatternInfo._AnimType = "ANIM_CLOSE";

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
        // Nothing is changed here, so the finished pattern remains _ActionPattern and the guards
        // above stay in effect.
        switch (eType)
        {
        case eActionPatternType.eActionPattern_Trap_Close:
            break;
        }
    }
}
