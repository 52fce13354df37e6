/// <summary>
/// Effect kinds numbered implicitly, from None at 0 to Unit_Self_Defence at 18. The list is
/// alphabetical up to Weapon_FireWall_Attack, and the last two members break that order; adding
/// members at the end keeps every existing value unchanged.
/// </summary>
public enum eGameEffectType
{
    None,
    ArchProjectile_Attack,
    ArchProjectile_RangeAttack,
    ArrowEntireLinearProjectile_Attack,
    DropItem_Magnent,
    Enemy_Change_Gold,
    Enemy_Self_Defence,
    GuidedMissile_Attack,
    LinearProjectile_Attack,
    NoDamage,
    StoneLost_Erase_ComboIncrease,
    Stone_LostNotDamage,
    Stone_Magnet,
    Target_Penetration,
    ThreeLinearProjectile_Attack,
    Value_Change,
    Weapon_FireWall_Attack,
    Enemy_Stone_Return,
    Unit_Self_Defence,
}
