/// <summary>
/// Action pattern kinds numbered implicitly, from eActionPattern_None at 0 to
/// eActionPattern_Trap_Close at 28. No value is written out, so inserting or reordering members
/// renumbers every later one and changes the meaning of any value already stored as an integer.
/// </summary>
public enum eActionPatternType
{
    eActionPattern_None,
    eActionPattern_Idle,
    eActionPattern_GameOver,
    eActionPattern_GameStart,
    eActionPattern_Win,
    eActionPattern_Damage,
    eActionPattern_Damage_Projectile,
    eActionPattern_Move,
    eActionPattern_Die,
    eActionPattern_Stop,
    eActionPattern_Jump,
    eActionPattern_StartJump,
    eActionPattern_HurdleJump,
    eActionPattern_Attack,
    eActionPattern_BAttack,
    eActionPattern_BSAttack,
    eActionPattern_PassiveAttack,
    eActionPattern_PlayerAttack,
    eActionPattern_CriAttack,
    eActionPattern_Skill,
    eActionPattern_RunAway,
    eActionPattern_Defence,
    eActionPattern_Self_Defence,
    eActionPattern_Miss,
    eActionPattern_Punching,
    eActionPattern_Kidnaped,
    eActionPattern_Trap_Idle,
    eActionPattern_Trap_Open,
    eActionPattern_Trap_Close,
}
