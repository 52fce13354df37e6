/// <summary>
/// Comparison kinds numbered implicitly, from None at 0 to SmallerOrSame at 5.
/// </summary>
public enum eConditionCheckType
{
    None,
    Same,
    Greater,
    Smaller,
    GreaterOrSame,
    SmallerOrSame,
}
