/// <summary>
/// Arithmetic kinds: None 0, Plus 1, Minus 2, Multiple 3, Divide 4, Percent 5.
/// </summary>
public enum eGameEffectCalculationType
{
    None,
    Plus,
    Minus,
    Multiple,
    Divide,
    Percent,
}
