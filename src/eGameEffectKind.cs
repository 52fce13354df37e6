/// <summary>
/// Effect kinds: None 0, Passive 1, Active 2.
/// </summary>
public enum eGameEffectKind
{
    None,
    Passive,
    Active,
}
