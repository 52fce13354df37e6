/// <summary>
/// Two purchase kinds: eBUY_TYPE_CRISTAL is 0 and eBUY_TYPE_GAMEMONEY is 1.
/// </summary>
public enum eBUY_TYPE
{
    eBUY_TYPE_CRISTAL,
    eBUY_TYPE_GAMEMONEY,
}
