/// <summary>
/// Event kinds numbered implicitly from eGameEvent_None at 0; the grouping comments don't affect
/// numbering.
/// </summary>
public enum eGameEventType
{
    eGameEvent_None,

    //Projectile
    eGameEvent_Projectile_Arch_Attack,
    eGameEvent_Projectile_Arch_Range_Attack,
    eGameEvent_Projectile_ArrowEntireLinear_Attack,
    eGameEvent_Projectile_GuidedMissile_Attack,
    eGameEvent_Projectile_Linear_Attack,
    eGameEvent_Projectile_ThreeLinear_Attack,

    //Enemy
    eGameEvent_Enemy_Chnage_Gold,
    eGameEvent_Enemy_Self_Defence,

    //Stone
    eGameEvent_Stone_LostNotDamage,

    //etc
    eGameEvent_Value_Change,

    eGameEvent_Weapon_FireWall_Attack,

    /// <summary>
    /// eGameEvent_CameraShaking is 12, so eGameEvent_Max becomes 13, the number of members before
    /// it.
    /// </summary>
    eGameEvent_CameraShaking,

    eGameEvent_Max,
}
