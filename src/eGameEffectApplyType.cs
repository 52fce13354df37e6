/// <summary>
/// Effect attribute kinds, all numbered implicitly, from None at 0 to Combo_AddIncrease at 15.
/// </summary>
public enum eGameEffectApplyType
{
    None,
    HP,
    Max_HP,
    BodySize,
    SpinValue,
    SpinGaugeValue,
    SpinTime,
    Attack,
    Speed,
    Combo,
    Gold,
    Cristal,
    Shield,
    TotalScore,
    Stone_Count,
    Combo_AddIncrease,
}
