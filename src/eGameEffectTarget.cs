/// <summary>
/// Effect targets numbered implicitly, from None at 0 to EnemyGroup at 6.
/// </summary>
public enum eGameEffectTarget
{
    None,
    Player,
    Enemy,
    Stone,
    DropItem,
    Projectile,
    EnemyGroup,
}
