/// <summary>
/// Item appearance kinds 0 to 3, with eItemAppear_Max at 4.
/// </summary>
public enum eItemAppearType
{
    eItemAppear_None,
    eItemAppear_Drop,
    eItemAppear_Shop,
    eItemAppear_Event,

    eItemAppear_Max,
}
