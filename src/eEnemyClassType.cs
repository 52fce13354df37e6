/// <summary>
/// Enemy classes numbered implicitly, from None at 0 to Goalkeeper at 5.
/// </summary>
public enum eEnemyClassType
{
    None,
    Base,
    Long,
    Ninja,
    Defence,
    Goalkeeper,
}
