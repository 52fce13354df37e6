/// <summary>
/// Substitution kinds from None at 0 and Replace at 1 to DivideAfterReplace at 5.
/// </summary>
public enum eGameEffectSubstitutionType
{
    None,
    Replace,
    PlusAfterReplace,
    MinusAfterReplace,
    MultipleAfterReplace,
    DivideAfterReplace,
}
